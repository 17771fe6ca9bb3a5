/*
 * Per-submesh index data, starting with firstVertex -1 and an empty index array.
 */
using UnityEngine;
using Spine;

class Submesh {
	public int firstVertex = -1;
	public int[] indexes = new int[0];
	public int indexCount;
}
