/*
 * Keeps a growing pool of highlight objects, each a copy of a prefab whose mesh and pose are set
 * from a caller's mesh and transform. CreateNewHighlight reuses a free pool entry or instantiates
 * a new one, and returns its index as a handle. SetInactiveHighlight takes that index back, hiding
 * the object and freeing the slot. The pool never shrinks, so handles stay valid.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighlighterSystem : MonoBehaviour {

	#region Singleton
	private static HighlighterSystem instance;
	/// <summary>
	/// Created on first access: AddComponent runs Awake at once, which stores the new component in
	/// instance before it is returned.
	/// </summary>
	public static HighlighterSystem Instance {
		get {
			if ( instance == null ) {
				GameObject newHighlightSystem = new GameObject( "Highlighther System" );
				newHighlightSystem.AddComponent<HighlighterSystem>( );
			}
			return HighlighterSystem.instance;
		}
	}
	#endregion

	private List<HighlightObject> highlightPool;

	/// <summary>
	/// Any later HighlighterSystem's Awake replaces the stored instance.
	/// </summary>
	void Awake( ) {
		HighlighterSystem.instance = this;
		this.highlightPool = new List<HighlightObject>( );
	}

	public int CreateNewHighlight( Mesh incomingMesh, Transform incomingTransform ) {
		int unusedHighlighterIndex = -1;

		// There is no break, so the last free slot wins: with a pool of used, free, free, the
		// index is 2.
		for ( int count = 0; count < this.highlightPool.Count; count++ ) {
			if ( !this.highlightPool[count].isBeingUsed ) {
				unusedHighlighterIndex = count;
			}
		}

		if ( unusedHighlighterIndex >= 0 ) {
			if ( Debug.isDebugBuild )
				Debug.Log( "Found something" );
			// HighlightObject is a struct, so the flag is changed on a copy and written back into
			// the list.
			HighlightObject reused = this.highlightPool[unusedHighlighterIndex];
			reused.ChangeUse( true );
			this.highlightPool[unusedHighlighterIndex] = reused;
			this.highlightPool[unusedHighlighterIndex].gameObject.SetActive( true );
			// The reused object takes the caller's world position and rotation, and its local
			// scale.
			this.highlightPool[unusedHighlighterIndex].gameObject.GetComponent<MeshFilter>( ).mesh = incomingMesh;
			this.highlightPool[unusedHighlighterIndex].gameObject.transform.position = incomingTransform.position;
			this.highlightPool[unusedHighlighterIndex].gameObject.transform.rotation = incomingTransform.rotation;
			this.highlightPool[unusedHighlighterIndex].gameObject.transform.localScale = incomingTransform.localScale;

			return unusedHighlighterIndex;
		} else {
			if ( Debug.isDebugBuild )
				Debug.Log( "Found nothing." );
			// The prefab is loaded from Resources at Prefabs/HighlightObject each time a new entry
			// is needed.
			GameObject newHighlightObj = GameObject.Instantiate( Resources.Load( "Prefabs/HighlightObject" ) as GameObject, incomingTransform.position, incomingTransform.rotation );
			newHighlightObj.transform.localScale = incomingTransform.localScale;
			newHighlightObj.GetComponent<MeshFilter>( ).mesh = incomingMesh;

			HighlightObject newHighlightObjStruct;
			newHighlightObjStruct.isBeingUsed = true;
			newHighlightObjStruct.gameObject = newHighlightObj;
			this.highlightPool.Add( newHighlightObjStruct );

			return this.highlightPool.Count - 1;
		}
	}

	/// <summary>
	/// Frees the slot for reuse and hides its object; an index outside the pool throws from the
	/// List indexer.
	/// </summary>
	public void SetInactiveHighlight( int index ) {
		HighlightObject returned = this.highlightPool[index];
		returned.ChangeUse( false );
		this.highlightPool[index] = returned;
		this.highlightPool[index].gameObject.SetActive( false );
	}
}
