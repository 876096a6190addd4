/*
 * Holds one graph node: a position, the indices of the nodes it links to, and a mark flag and a
 * previous index that callers set and read through plain getters and setters.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SpriteMoveSep19 {
	class GraphNode {
		private List<int> connected = new List<int>();
		private Vector2 indexPos;
		private int prev;
		private bool marked;
		public void setPos(Vector2 p) {
			indexPos = p;
		}
		public Vector2 getPos() {
			return indexPos;
		}
		public void connect(int c) {
			connected.Add(c);
		}
		public List<int> getConnectors() {
			return connected;
		}
		public void setMarked(bool mark) {
			marked = mark;
		}
		public bool getMarked() {
			return marked;
		}
		public void setPrev(int c) {
			prev = c;
		}
		public int getPrev() {
			return prev;
		}
	}
}
