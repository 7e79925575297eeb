/*
 * Fixed-capacity list that keeps objects ordered by a float key from largest to smallest. It
 * inserts each item into place and shifts the parallel arrays. The filled slots run from index
 * zero up to Count, and Remove and Clear reset the freed slots to float.MinValue and null.
 */
using UnityEngine;
[System.Serializable]
public class MSortedList {
	public float[] keys;
	public object[] objects;
	public int size;
	public int Count;

	public static MSortedList Create(){
		return new MSortedList(10);
	}
	public MSortedList(int size){
		this.size = size;
		keys = new float[size];
		objects = new object[size];
		Count = 0;
	}

	public float getKey(int i){
		return keys [i];
	}
	public object getObject(int i){
		return objects [i];
	}
	public void Clear(){
		for (int i = 0; i < size; i++) {
			keys [i] = float.MinValue;
			objects [i] = null;
		}
		Count = 0;
	}
	/// <summary>
	/// Adds are dropped once the list is full. The new item goes before the first key it is not
	/// less than, so equal keys put the newest first. For example, keys [5,3] plus 4 stops at index
	/// 1 and gives [5,4,3].
	/// </summary>
	public void Add(float k, object obj){
		if (Count == size) {
			Debug.Log ("AlreadyFull");
			return;
		}
		int index = 0;
		while (index < Count && k < keys [index])
			index++;
		for (int i = size - 1; i > index; i--) {
			keys [i] = keys [i - 1];
			objects [i] = objects [i - 1];
		}
		keys [index] = k;
		objects [index] = obj;
		Count++;
	}
	/// <summary>
	/// Matches by reference and closes the gap by shifting later slots left. An object that is not
	/// found leaves the list and Count unchanged.
	/// </summary>
	public void Remove(object obj){
		if (Count == 0) {
			Debug.Log ("Already Empty");
			return;
		}
		int index = 0;
		while (index < size) {

			if (objects [index] == obj)
				break;
			index++;
		}

		if (index >= size) {
			return;
		}


		index++;
		for (; index < size; index++) {
			keys [index - 1] = keys [index];
			objects [index - 1] = objects [index];
		}
		keys [size - 1] = float.MinValue;
		objects [size - 1] = null;

		Count--;
	}
}
