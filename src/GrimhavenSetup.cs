/*
 * On awake, sets the shadow flags on the renderer of this object and of every descendant. The
 * choice is made by a case-insensitive substring of each object's name. Names with door,
 * guttering, gate, ladder, rafter, balustrade, handrail or shadow both cast and receive shadows.
 * All other renderers, lightswitch and window included, only receive them.
 */
using UnityEngine;

public class GrimhavenSetup : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Apply(gameObject.transform);
	}
	
	void Apply(Transform transform)
	{
		Renderer r = transform.renderer;
		if(r)
		{
			//Determine which type of object this is
			//doors - turn shadows on:
			if(transform.name.ToLower().Contains("door"))
			{
				r.castShadows = true;
				r.receiveShadows = true;
			}
			else if(transform.name.ToLower().Contains("lightswitch"))
			{
				r.castShadows = false;
				r.receiveShadows = true;
			}
			else if(transform.name.ToLower().Contains("window"))
			{
				// Branch order decides: a name like Window_Shadow reaches this branch before the
				// shadow test, so it does not cast.
				r.castShadows = false;
				r.receiveShadows = true;
			}
			else if(transform.name.ToLower().Contains("guttering"))
			{
				r.castShadows = true;
				r.receiveShadows = true;
			}
			else if(transform.name.ToLower().Contains("gate"))
			{
				r.castShadows = true;
				r.receiveShadows = true;
			}
			else if(transform.name.ToLower().Contains("ladder"))
			{
				r.castShadows = true;
				r.receiveShadows = true;
			}
			else if(transform.name.ToLower().Contains("rafter"))
			{
				r.castShadows = true;
				r.receiveShadows = true;
			}
			else if(transform.name.ToLower().Contains("balustrade") || transform.name.ToLower().Contains("handrail"))
			{
				r.castShadows = true;
				r.receiveShadows = true;
			}
			else if(transform.name.ToLower().Contains("shadow"))
			{
				r.castShadows = true;
				r.receiveShadows = true;
			}
			else
			{
				r.castShadows = false;
				r.receiveShadows = true;
			}
			
		}
		
		// Recursion runs whether or not this object has a renderer.
		foreach(Transform t in transform)
		{
			Apply ( t);
		}
	}
}
