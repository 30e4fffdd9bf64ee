using UnityEngine;
using System.Collections;


[System.Serializable]
public class BlackboardTextSet
{
	public string name;
	public LinesOfText[] linesOfTexts;
}

[System.Serializable]
public class LinesOfText
{
	public string[] lines;
}


/// <summary>
/// Writes a randomly picked text set one character at a time, one TextMesh per line, then fades the
/// board before each following group of lines.
/// </summary>
public class BlackboardControl : MonoBehaviour
{
	/// The delegate to differentiate events
	public delegate void	CallbackHandler();
	/// The actual event in question
	public event CallbackHandler TextFadedOut;

	public BlackboardTextSet[] blackboardTextSets;
	public TextMesh[] linesOfText;
	public float duration = 12.0f;
	public float fadingSpeed = 3.0f;

	/// <summary>
	/// charIdx, lineIdx and lineSetIdx always point at the next character, line and line group to
	/// write; they return to zero only when a whole set is finished.
	/// </summary>
	int charIdx;
	int lineIdx;
	int lineSetIdx;
	float delayForSetsCharDisplay;
	char[] currentLineOfChars;
	BlackboardTextSet currentSet;
	Color storedColor;

	string lineBeingWritten = string.Empty;
	bool playing;

	void Awake ()
	{
		storedColor = linesOfText[0].renderer.material.color;
		ClearBoard();

		if (AppManager.Instance)
		{
			AppManager.Instance.OnGameTogglePaused += TogglePause;
		}
	}

	/// <summary>
	/// Only acts while writing is under way; it cuts off the sound, every pending coroutine and the
	/// text all at once, and the next set starts from its beginning.
	/// </summary>
	void TogglePause()
	{
		if (playing == false)
		{
			return;
		}

		audio.Stop ();
		StopAllCoroutines();
		ClearBoard();
		playing = false;
		charIdx = lineIdx = lineSetIdx = 0;
		lineBeingWritten = string.Empty;
		TextFadedOut -= StartNextLineSet;
	}

	void ShowGhostWriting()
	{
		// Ignores a new request until the current set has been written and cleared.
		if (playing)
		{
			return;
		}

		playing = true;

		// ends the last set's fade, which would otherwise clear this one
		StopAllCoroutines();
		ClearBoard();

		//randomly pick a set
		currentSet = blackboardTextSets[Random.Range(0,blackboardTextSets.Length)];

		//pass on duration
		GetDelayBetweenLettersForLinesInSet();

		//get the first line of texts in set
		currentLineOfChars = currentSet.linesOfTexts[lineSetIdx].lines[lineIdx].ToCharArray();

		//show first letter
		DrawTextOnBoard();

		//play sound
		audio.Play();
	}

	/// <summary>
	/// Each call adds one character and schedules the next through DisplayLine, so the chain runs
	/// until the line is finished.
	/// </summary>
	void DrawTextOnBoard()
	{
		//test whether we've written the entire line
		if (charIdx < currentLineOfChars.Length)
		{
			//grab each letter
			lineBeingWritten += currentLineOfChars[charIdx].ToString();

			//increment the index
			charIdx += 1;

			StartCoroutine ( DisplayLine ());
		}

		else
		{
			//increment the index
			lineIdx += 1;

			//reset
			charIdx = 0;

			lineBeingWritten = string.Empty;

			GetNextLine();
		}
	}

	void GetNextLine()
	{
		//test whether we've written the entire line set
		if (lineIdx < currentSet.linesOfTexts[lineSetIdx].lines.Length)
		{
			currentLineOfChars = currentSet.linesOfTexts[lineSetIdx].lines[lineIdx].ToCharArray();

			DrawTextOnBoard();
		}

		else
		{
			lineSetIdx += 1;

			//reset
			lineIdx = 0;
			charIdx = 0;
			lineBeingWritten = string.Empty;

			GetNextLineSet();
		}
	}

	void GetNextLineSet()
	{
		//test whether we've written out all the lines in all sets
		if (lineSetIdx < currentSet.linesOfTexts.Length)
		{
			currentLineOfChars = currentSet.linesOfTexts[lineSetIdx].lines[lineIdx].ToCharArray();
			//register callback
			TextFadedOut += StartNextLineSet;
			//fade text
			StartCoroutine (ClearBoardFading());
		}

		else
		{
			//reset all
			charIdx = 0;
			lineIdx = 0;
			lineSetIdx = 0;
			delayForSetsCharDisplay = 0.0f;
			currentLineOfChars = null;
			lineBeingWritten = string.Empty;
			currentSet = null;

			// Text stays on the board for fadingSpeed seconds before the final fade starts.
			StartCoroutine (DelayClearBoard());
		}
	}

	IEnumerator DisplayLine()
	{
		yield return new WaitForSeconds (delayForSetsCharDisplay);
		linesOfText[lineIdx].text = lineBeingWritten;
		DrawTextOnBoard();
	}

	IEnumerator WaitForAudioToFinish()
	{
		while (audio.isPlaying)
		{
			yield return null;
		}

		audio.Stop();
	}

	void StartNextLineSet()
	{
		TextFadedOut -= StartNextLineSet;
		DrawTextOnBoard();
		audio.Play();
	}

	void ClearBoard()
	{
		foreach (TextMesh tm in linesOfText)
		{
			tm.text = string.Empty;
			tm.renderer.material.color = storedColor;
		}
	}

	IEnumerator ClearBoardFading()
	{
		Color temp = storedColor;
		while (temp.a > 0.0f)
		{
			// With fadingSpeed at 3 and a starting alpha of 1, the fade takes about 3 seconds.
			temp.a -= Time.deltaTime / fadingSpeed;
			
			foreach (TextMesh tm in linesOfText)
			{
				tm.renderer.material.color = temp;
			}

			yield return null;
		}

		ClearBoard();
		audio.Stop();

		if (TextFadedOut != null)
		{
			TextFadedOut();
		}
	}

	IEnumerator DelayClearBoard()
	{
		yield return new WaitForSeconds (fadingSpeed);
		StartCoroutine (ClearBoardFading());
		// playing is cleared as the fade starts, so a new set can begin while the old text is
		// still fading; it ends that fade.
		playing = false;
	}

	/// <summary>
	/// Spreads duration across every character in one group. For example, 12 seconds over 48
	/// characters gives 0.25 seconds per letter.
	/// </summary>
	void GetDelayBetweenLettersForLinesInSet()
	{
		int totalChars = 0;

		foreach (string s in currentSet.linesOfTexts[lineIdx].lines)
		{
			//split up string into chars
			char[] c = s.ToCharArray();
			
			//sum
			totalChars += c.Length;
		}

		delayForSetsCharDisplay = duration / totalChars;
	}
}
