using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// quadrant specific useful stuff class
/// </summary>
public class CSBase : MonoBehaviour
{
	/// <summary>
	/// Entries are cast to one quadrant control type by each lookup, so the list holds only one
	/// kind.
	/// </summary>
	public List<UnityEngine.Object>	quadrants;
	/// <summary>
	/// Name of the quadrant the player is in; a quadrant GameObject name or "Outside".
	/// </summary>
	public string									quadrantPlayerIsIn = "Outside";

	/// <summary>
	/// check which quadrant the player has moved into - we
	/// want to do disable rendering of things we don't see
	/// </summary>
	protected int CheckQuadrant( string n, Type type )
	{
		int idx = 0;

		// The same quadrant again gives -1, and the callers leave everything as it is.
		if ( n == quadrantPlayerIsIn )
			return -1;

		// Looks up the previous quadrant, so this must run before quadrantPlayerIsIn is
		// overwritten below.
		idx = ReturnIdxOfMatchingQuadrant( quadrantPlayerIsIn, type );

		if ( quadrantPlayerIsIn == "Outside" )
			idx = 0;

		quadrantPlayerIsIn = n;

		return idx;
	}

	/// <summary>
	/// find the quadrant(s) in the world
	/// </summary>
	protected void FindQuadrants( Type type )
	{
		UnityEngine.Object[]	list = null;

		if ( type == typeof( OCSQuadrantControl ) )
			list = FindObjectsOfType( type );
		else
			if ( type == typeof( MCSQuadrantControl ) )
				list = FindObjectsOfType( type );

		foreach ( UnityEngine.Object o in list )
			quadrants.Add( o );
	}
	
	/// <summary>
	/// is player in a outside or inside quadrant
	/// </summary>
	public Flags.Quadrant IsThePlayerInside( Bounds playerBounds )
	{
		for ( int q = 0; q < quadrants.Count; q++ )
		{
			OCSQuadrantControl	ocs = (OCSQuadrantControl) quadrants[ q ];

			if ( ocs.gameObject.collider.bounds.Intersects( playerBounds ) )
			{
				// Names are matched as lowercase substrings in this order. "OutsideCellar" gives
				// InCellar, because cellar is tested first.
				if ( ocs.gameObject.name.ToLower().Contains("cellar") )
					return Flags.Quadrant.InCellar;

				if ( ocs.gameObject.name.ToLower().Contains("outside") )
					return Flags.Quadrant.Outside;
				
				if ( ocs.gameObject.name.ToLower().Contains("maze") )
					return Flags.Quadrant.InsideMaze;

				return Flags.Quadrant.InsideBuilding;
			}
		}

		return Flags.Quadrant.Outside;
	}

	/// <summary>
	/// is player in the maze
	/// </summary>
	public bool IsThePlayerInsideMaze( Bounds playerBounds )
	{
		int	which = -1;

		for ( int q = 0; q < quadrants.Count; q++ )
		{
			MCSQuadrantControl	mcs = (MCSQuadrantControl) quadrants[ q ];

			if ( mcs.gameObject.collider.bounds.Intersects( playerBounds ) )
				which = q;
		}

		return !( which == -1 );
	}

	/// <summary>
	/// find a particular named quadrant in the scene
	/// </summary>
	protected UnityEngine.Object FindNamedQuadrant( string q, Type type )
	{
		int idx = ReturnIdxOfMatchingQuadrant( q, type );

		// An unknown name falls back to the first quadrant rather than failing the lookup.
		if ( idx == -1 )
		{
			Debug.Log("NO Quadrant found! Using default of 0");
			idx = 0;
		}

		return quadrants[ idx ];
	}

	/// <summary>
	/// set the state of a list of renderer objects
	/// </summary>
	public void SetRenderers( List<Renderer> renders, bool state )
	{
		foreach( Renderer r in renders )
		{
			r.enabled = state;
		}
	}

	/// <summary>
	/// find list of renderers in bounds
	/// </summary>
	public void FindRenderersInBoundsByTag( Collider cc, string tg,List<Renderer> listOfRs )
	{
		GameObject[]	gameObjTg =	GameObject.FindGameObjectsWithTag( tg );

		foreach( GameObject tgGo in gameObjTg )
		{
			Renderer[] rs = tgGo.GetComponentsInChildren<Renderer>();

			foreach( Renderer r in rs )
			if ( cc.bounds.Intersects( r.bounds ) )
 				listOfRs.Add( r );
		}
	}

	/// <summary>
	/// Find list of renderers in a quadrant transform
	/// </summary>
	public void FindRenderers(Transform tt,List<Renderer> listOfRs)
	{
		// Includes the transform's own renderer but skips inactive children.
		Renderer[]	rs = tt.GetComponentsInChildren<Renderer>();

		foreach(Renderer n in rs)
		{
			listOfRs.Add(n);
		}
	}

	/// <summary>
	/// Find list of renderers in a list of quadrant transforms
	/// </summary>
	public void FindRenderers( Transform[] ta,List<Renderer> listOfRs)
	{
		foreach(Transform t in ta)
		{
			FindRenderers( t, listOfRs );
		}
	}

	/// <summary>
	/// find the index of the named quadrant
	/// </summary>
	protected int ReturnIdxOfMatchingQuadrant( string n, Type type )
	{
		int	idx = -1;

		for ( int q = 0; q < quadrants.Count; q++ )
		{
			if ( type == typeof( MCSQuadrantControl ) )
			{
				MCSQuadrantControl	mcs = (MCSQuadrantControl) quadrants[ q ];

				if ( mcs.gameObject.name == n )
					idx = q;
			}
			else
				if ( type == typeof( OCSQuadrantControl ) )
				{
					OCSQuadrantControl	ocs = (OCSQuadrantControl) quadrants[ q ];

					if ( ocs.gameObject.name == n )
						idx = q;
				}
		}
		return idx;
	}

	/// <summary>
	/// find the index of the named quadrant that contains the named portal
	/// </summary>
	protected int ReturnIdxOfPortalsQuadrant( string n, Type type )
	{
		int	idx = -1;

		for ( int q = 0; q < quadrants.Count; q++ )
		{
			if ( type == typeof( OCSQuadrantControl ) )
			{
				OCSQuadrantControl	ocs = (OCSQuadrantControl) quadrants[ q ];

				foreach ( GameObject p in ocs.portals )
					if ( p.name == n )
						idx = q;
			}
		}
		return idx;
	}
}
