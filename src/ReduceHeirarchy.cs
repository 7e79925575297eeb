/*
 * Tidies the hierarchy under this object at start, as chosen by its flags. It can repeatedly move
 * leaf objects that have no MeshRenderer under deleteParent. It can also flatten all descendants
 * into direct children and then rename each one after its material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReduceHeirarchy : MonoBehaviour {
	public List<Transform> toBeDeleted = new List<Transform>();
	object[] components;
	public bool clearHierarchyB;
	public bool reParentToRootB;
	public bool renameToMaterialB;
	public Transform deleteParent;

	// Use this for initialization
	void Start () {
		if (clearHierarchyB) {
			StartCoroutine(clearHierarchy());
		}
		if (reParentToRootB) {
			StartCoroutine(reParentToRoot());
		}
	}

	/// <summary>
	/// Recurses down to leaves. A leaf without a MeshRenderer is moved under deleteParent, which
	/// can turn its old parent into a leaf for the next pass.
	/// </summary>
	public void traverseAndDeleteLingringChild(Transform t){
		Transform[] childs = getMyChilds(t);
		if (childs.Length == 0) {
			components = t.GetComponents<MeshRenderer>();
			if (components.Length == 0){
				toBeDeleted.Add(t);
				t.parent = deleteParent;
			}
		} else {
			foreach(Transform child in childs){
				traverseAndDeleteLingringChild(child);
			}
		}
	}

	/// <summary>
	/// Runs one pass per frame until a pass moves nothing; objects are reparented, not destroyed.
	/// </summary>
	public IEnumerator clearHierarchy(){
		toBeDeleted.Clear();
		while (true) {
			traverseAndDeleteLingringChild(transform);
			if (toBeDeleted.Count > 0) {
				toBeDeleted.Clear();
			} else break;
			yield return null;
		}
	}

	Transform[] getMyChilds(Transform t){
		int cnt = t.childCount;
		Transform[] childs = new Transform[cnt];
		for (int i = 0; i < cnt; i++) {
			childs[i] = t.GetChild (i);
		}
		return childs;
	}

	public IEnumerator reParentToRoot(){
		Transform[] childs = GetComponentsInChildren<Transform> ();
		foreach (Transform t in childs) {
			if (t != transform)t.parent = transform;
		}
		yield return null;
		if (renameToMaterialB) {
			StartCoroutine (renameToMaterial ());
		}
	}

	public IEnumerator renameToMaterial(){
		Transform[] childs = GetComponentsInChildren<Transform> ();
		foreach (Transform t in childs) {
			// Skips children that have no MeshRenderer.
			MeshRenderer mr = t.gameObject.GetComponent<MeshRenderer>();
			// The new name is the shared material name with the listed substrings removed.
			if (t != transform && mr != null)t.name = mr.sharedMaterial.name.Replace("stadium", "").Replace("Stadium", "").Replace("1_", "");
		}
		yield return null;
	}
}
