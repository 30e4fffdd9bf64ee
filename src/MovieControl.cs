using UnityEngine;

/// <summary>
/// Flipbook that can also play a MovieTexture and reports Finished when it ends.
/// </summary>
public class MovieControl : Flipbook {
	
	private bool isPlayingMovie;
	private MovieTexture movTx;
	// Use this for initialization
	protected void Start () {
		if( MovieManagerMk2.Instance ) {
			//subscribe to the movieMgr
			MovieManagerMk2.Instance.MovieReportIn( this );
		}
		//HIDE the GUI TEXTURE!!!
		guiTexture.enabled = false;
	}
	
	// Update called once per frame
	void Update () {
	    if(!isPlayingMovie) {
			return;	
		}
		// A paused movie also reports not playing, so pausing through TogglePlay would count as
		// the end here.
		if( !movTx.isPlaying ) {
			isPlayingMovie = false;
			movTx.Stop();
			movTx = null;
			//say we're done
			Finished();
		}
	}

    public override void SetupAndPlay(System.Collections.Generic.List<Texture> pages, AudioClip snd) {
        //set the plane to show
        screen.enabled = true;
        base.SetupAndPlay(pages, snd);
	}
	
	public void SetupAndPlay(MovieTexture mt) {
		movTx = mt;
		screen.texture = movTx;
		screen.enabled = true;
		audioSrc.clip = movTx.audioClip;
		audioSrc.Play();
		movTx.Play();
		isPlayingMovie = true;
	}
	
	/// <summary>
	/// movTx must be set; calling this with no movie running fails.
	/// </summary>
	public void TogglePlay(bool play) {
		if( play ) {
			audioSrc.Play();
			movTx.Play();
		} else {
			audioSrc.Pause();
			movTx.Pause();
		}
	}
}
