using System;
using System.Collections;
using Welrotec.Core.Utils;
using UnityEngine;

namespace Welrotec.Core.Utils
{
	public class Array
	{

		public ArrayList My;
		public Boolean check = true;
		public System.Object defaultsvalue = 0;

		public Array (int row = 0, int col = 0, System.Object value = null)
		{
			My = new ArrayList ();
			if (value != null) {
				defaultsvalue = value;
			}
			if (row > 0 && col > 0) {
				for (int i = 0; i < row; i++) {
					ArrayList A = new ArrayList ();
					for (int j = 0; j < col; j++) {
						A.Add (value);
					}
					My.Add (A);
				}
			} else if (row > 0 && col == 0) {
				for (int i = 0; i < row; i++) {
					My.Add (value);
				}
			}
		}
		
		
		public Array (ArrayList Value)
		{
			My = new ArrayList ();
			for (int i = 0; i < Value.Count; i++) {
				if (Value [i] is ArrayList) {
					My.Add ((Value [i] as ArrayList).Clone ());
				} else {
					My.Add (Value [i]);
				}
			}
		}
		
		public Array (System.Object type, params System.Object[] args)
		{
			My = new ArrayList ();
			if (type.Equals ("int")) {
				defaultsvalue = 0;
			} else if (type.Equals ("string")) {
				defaultsvalue = String.Empty;
			} else if (type.Equals ("array")) {
				defaultsvalue = null;
			} else if (type.Equals ("float")) {
				defaultsvalue = 0.0f;
			}
			for (int i = 0; i < args.Length; i++) {
				if (args [i] is ArrayList) {
					My.Add ((args [i] as ArrayList).Clone ());
				} else {
					My.Add (args [i]);
				}
			} 
		}
		
		
		
		
		
		public System.Object this [int index] {
			get {
				checkArrayLength (My, index);
				return My [index];
			}
			set {
				checkArrayLength (My, index);
				My [index] = value;
			}
		}
		
		public System.Object this [int row, int col] {
			get {
				ArrayList NArray = My [row] as ArrayList;
				checkArrayLength (NArray, col);
				return NArray [col];
			}
			set {
				ArrayList NArray = My [row] as ArrayList;
				checkArrayLength (NArray, col);
				NArray [col] = value;
			}
		}
		
		
		public int Count {
			get {
				return My.Count;
			}
		}
		
		public int length {
			get {
				return My.Count;
			}
		}
		
		public Boolean Contains (System.Object Value)
		{
			for (int i = 0; i < My.Count; i++) {
				if (System.Object.Equals (My [i], Value)) {
					return true;
				}
			}
			return false;
		}
		
		public void Add (System.Object Value)
		{
			My.Add (Value);
		}
		
		public int IndexOf (object Value)
		{
			return My.IndexOf (Value);
		}
		
		public System.Object pop ()
		{
			if (My.Count > 0) {
				int Index = My.Count - 1;
				object o = My [Index];
				My.RemoveAt (Index);
				return o;
			}
			return null;
		}
		
		public void push (object Value)
		{
			My.Add (Value);
		}
		
		public void reverse ()
		{
			My.Reverse ();
		}
		
		public System.Object shift ()
		{
			object o = My [0];
			My.RemoveAt (0);
			return o;
		}
		
		public int unshift (System.Object Value)
		{
			if (Value is ArrayList) {
				int L = (Value as ArrayList).Count;
				for (int i = 0; i < L; i++) {
					My.Insert (i, (Value as ArrayList) [i]);
				}
			} else {
				My.Insert (0, Value);
			} 
			return My.Count;
		}
		
		public ArrayList slice (int startIndex = 0, int endIndex = 10000)
		{
			ArrayList tmp = new ArrayList ();
			if (endIndex < 10000) {
				if (endIndex >= 0) {
					if (startIndex >= 0 && startIndex < endIndex && endIndex <= My.Count) {
						for (int j = startIndex; j < endIndex; j++) {
							if (My [j] is ArrayList) {
								tmp.Add ((My [j] as ArrayList).Clone ());
							} else {
								tmp.Add (My [j]);
							}
						}
					}
				} else {
					int L = My.Count - startIndex - Mathf.CeilToInt (Mathf.Abs (endIndex));
					if (startIndex >= 0 && L > 0) {
						for (int j = 0; j < L; j++) {
							if (My [startIndex + j] is ArrayList) {
								tmp.Add ((My [startIndex + j] as ArrayList).Clone ());
							} else {
								tmp.Add (My [startIndex + j]);
							}
						}
					}
				}
			} else {
				if (startIndex >= 0) {
					for (int j = startIndex; j<My.Count; j++) {	
						if (My [j] is ArrayList) {
							tmp.Add ((My [j] as ArrayList).Clone ());
						} else {
							tmp.Add (My [j]);
						}
					}
				} else {
					int L = My.Count - 1;
					int startStr = Mathf.Max (L - Mathf.CeilToInt (Mathf.Abs (startIndex)), -1);
					for (int j = L; j > startStr; j--) {
						if (My [j] is ArrayList) {
							tmp.Insert (0, (My [j] as ArrayList).Clone ());
						} else {
							tmp.Insert (0, My [j]);
						}
					}
				}
			}
			
			return tmp;
		}
		
		public ArrayList splice (int startIndex, int deleteCount = -1, System.Object Value = null)
		{
			ArrayList tmpA = new ArrayList ();
			int i = 0;
			if (startIndex >= 0) {
				if (startIndex < My.Count) {
					if (deleteCount > 0) {
						for (i = 0; i < deleteCount; i++) {
							if (startIndex < My.Count) {
								object item = My [startIndex];
								My.RemoveAt (startIndex);
								tmpA.Add (item);
							} else {
								break;
							}
						}
					}
					if (deleteCount == -1) {
						tmpA = new ArrayList (My.GetRange (startIndex, My.Count - startIndex));
						My.RemoveRange (startIndex, My.Count - startIndex);
					}
					if (Value != null) {
						if (Value is ArrayList) {
							int L = (Value as ArrayList).Count;
							for (i = 0; i < L; i++) {
								My.Insert (startIndex + i, (Value as ArrayList) [i]);
							}
						} else {
							My.Insert (startIndex, Value);
						}
					}
				} else {
					if (Value != null) {
						if (Value is ArrayList) {
							ArrayList Are = Value as ArrayList;
							int L = Are.Count;
							for (i = 0; i < L; i++) {
							
								My.Add (Are [i]);
							}
						} else {
						
							My.Add (Value);
						}
					}
				}
			} else {
				int trueStart = My.Count - Mathf.CeilToInt (Mathf.Abs (startIndex));
				if (trueStart >= 0) {
					if (deleteCount > 0) {
						for (i = 0; i < deleteCount; i++) {
							if (trueStart < My.Count) {
								object item = My [trueStart];
								My.RemoveAt (trueStart);
								tmpA.Add (item);
							} else {
								break;
							}
						}
					}
					if (Value != null) {
						if (Value is ArrayList) {
							int L = (Value as ArrayList).Count;
							for (i = 0; i < L; i++) {
								My.Insert (trueStart + i, (Value as ArrayList) [i]);
							}
						} else {
							My.Insert (trueStart, Value);
						}
					}
				} else {
					if (Value is ArrayList) {
						ArrayList Are = Value as ArrayList;
						int L = Are.Count;
						for (i = 0; i < L; i++) {
							My.Insert (i, Are [i]);
						}
					} else {
						My.Insert (i, Value);
					}
				}
				
			}
			return tmpA;
		}
		
		public void RandomOrder ()
		{
			object old;
			int L = My.Count;
			int RD = 0;
			for (int j = 0; j<L; j++) {
				RD = UnityEngine.Random.Range (0, L);
				if (j != RD) {
					old = My [RD];
					My [RD] = My [j];
					My [j] = old;
				}
			}
		}
		
		public void CopyTo (Array TarAry)
		{
			for (int j = 0; j<My.Count; j++) {
				if (My [j] is ArrayList) {
					ArrayList tmp = My [j] as ArrayList;
					ArrayList tmpar = new ArrayList ();
					for (int i = 0; i < tmp.Count; i++) {
						tmpar.Add (tmp [i]);
					}
					TarAry.Add (tmpar);
				} else {
					TarAry.Add (My [j]);
				}
			}
		}
		
		public ArrayList CopyCoreTo ()
		{
			ArrayList tmpar = new ArrayList ();
			for (int i = 0; i < My.Count; i++) {
				tmpar.Add (My [i]);
			}
			return tmpar;
		}
		
		public Array Clone ()
		{
			Array tmpArray = new Array (0, 0);
			this.CopyTo (tmpArray);
			return tmpArray;
		}
		
		public new String ToString ()
		{
			String ReString = "[";
			for (int i = 0; i<My.Count; i++) {
				if (My [i] is ArrayList) {
					ArrayList Tmp = My [i] as ArrayList;
					ReString += "[";
					for (int j = 0; j < Tmp.Count; j++) {
						ReString += Tmp [j];
						if (j < Tmp.Count - 1) {
							ReString += ",";
						}
					}
					ReString += "]";
					if (i < My.Count - 1) {
						ReString += ",";
					}
				} else {
					ReString += My [i];
					if (i < My.Count - 1) {
						ReString += ",";
					}
				}
			}
			ReString += "]";
			return ReString;
		}
		
		public void Sort ()
		{
			My.Sort ();
			My.Reverse ();
		}
		
		
		
		private void checkArrayLength (ArrayList Ary, int index)
		{
			if (!check) {
				return;
			}
			if (index > Ary.Count - 1) {
				Ary.Add (defaultsvalue);
				checkArrayLength (Ary, index);
			}
		}

		/**
       * Destroy the object.
       */
		public void Dispose ()
		{
			My = null;
		}
	}

}
