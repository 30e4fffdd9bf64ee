/*
 * Shows one short help message at a time through IMGUI and hides it after a delay.
 * ShowInteractionHelpText picks a configured HelpItem by flag and spends one of its remaining
 * shows, while ShowHelpText shows any text for two seconds. Both fill the shared txt, rect and
 * showText that OnGUI draws each frame, and both restart the one named StartDelay timer that ends
 * in HideHelpText. When every item's count has reached zero, AppManager's viewed-help preference
 * is set to 1, and a later Awake then starts with showInGameHelp false.
 */
using UnityEngine;
using System.Collections;

public class InGameHelpManager : UiBase
{
    public bool showInGameHelp = true;

    private static InGameHelpManager instance;
    public static InGameHelpManager Instance
    {
        get { return instance; }
    }

    public HelpItem[] helpItems;
    public Rect defaultScreenPositionOfTxt = new Rect();

    private Rect rect;
    private string txt = string.Empty;
    private bool showText;

    public override void Awake()
    {
        base.Awake();

        if (instance == null)
        {
            instance = this;
        }

        if (AppManager.Instance.pprefsViewedInlineHelp == 1)
        {
            this.showInGameHelp = false;
        }
    }

    private void Start()
    {
        // A 500 by 50 box centred on screenCenter: a centre of (640, 360) gives (390, 335, 500,
        // 50).
        this.defaultScreenPositionOfTxt = new Rect(screenCenter.x - 250f, screenCenter.y - 25f, 500, 50);
    }

    public override void OnGUI()
    {
        base.OnGUI();
        
        if (!showText)
        {
            return;  
        }

        GUI.Label(rect, txt, "InGameHelp");
         
    }

    public void ShowInteractionHelpText(Flags.InGameHelpTextFlags flag)
    {
        for (int i = 0; i < helpItems.Length; i++)
        {
            // The first matching item with shows left wins; once all of a flag's items are at
            // zero, the call does nothing.
            if (helpItems[i].which == flag && helpItems[i].maxShowMsgCount > 0)
            {
                txt = ReturnFormattedText(helpItems[i].name);

                // Each offset field is added to the default, size included: offset (0, 100, -100,
                // 0) on (390, 335, 500, 50) gives (390, 435, 400, 50).
                rect = new Rect(
				helpItems[i].screenRectOffset.x + defaultScreenPositionOfTxt.x, 
				helpItems[i].screenRectOffset.y + defaultScreenPositionOfTxt.y, 
				helpItems[i].screenRectOffset.width + defaultScreenPositionOfTxt.width, 
				helpItems[i].screenRectOffset.height + defaultScreenPositionOfTxt.height 
				);
                
                showText = true;
                helpItems[i].maxShowMsgCount--;

                // The hide timer is started by name, so a newer message ends the earlier timer.
                StopCoroutine("StartDelay");
                StartCoroutine("StartDelay", helpItems[i].displayDelay);
                CheckAllInlineHelpsShown();
                return;//found the help msg
            }
        }
    }

    public void ShowHelpText(string t)
    {

        txt = ReturnFormattedText(t);
        rect = this.defaultScreenPositionOfTxt;

        showText = true;
        StopCoroutine("StartDelay");
        StartCoroutine("StartDelay", 2f);

    }

    public void HideHelpText()
    {
        showText = false;
        txt = string.Empty;
        rect = this.defaultScreenPositionOfTxt;
    }

    private string ReturnFormattedText(string txt)
    {
        // Markup shorthand: <text> becomes green, #text* becomes bold, so these four characters
        // can't appear literally.
        // Both brackets go in one pass, so the colour tag's own '>' is not rewritten.
        string txtFormatted = System.Text.RegularExpressions.Regex.Replace(txt, "<([^<>]*)>", "<color=green>$1</color>");

        // Example: "Press <E> to #open*" becomes "Press <color=green>E</color> to <b>open</b>".
        txtFormatted = txtFormatted.Replace("#", "<b>");
        txtFormatted = txtFormatted.Replace("*", "</b>");
        return txtFormatted;
    }

    private IEnumerator StartDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        HideHelpText();
    }

    /// <summary>
    /// Sets the preference only when every item's count is exactly zero. It is called just after a
    /// decrement, so the last show of the last item is what sets it.
    /// </summary>
    private void CheckAllInlineHelpsShown()
    {
        //safe guard to not overwrite unless all shown
        int totalInlineHelpsLeft = helpItems.Length;

        for (int i = 0; i < helpItems.Length; i++)
        {
            if (helpItems[i].maxShowMsgCount == 0)
            {
                totalInlineHelpsLeft--;
            }
        }

        if (totalInlineHelpsLeft <= 0)
        {
            AppManager.Instance.pprefsViewedInlineHelp = 1;
        }
    }

}

[System.Serializable]
public class HelpItem
{
    public string name;
    public Flags.InGameHelpTextFlags which;
    public Rect screenRectOffset;
    /// <summary>
    /// Passed to StartDelay, so it is the number of seconds the text stays up before it is hidden.
    /// </summary>
    public float displayDelay;//time after interaction to be displayed    
    public int maxShowMsgCount = 3;
}
