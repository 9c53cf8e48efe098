/*
 * Wraps an ArrayList in items with stack, queue and range operations. Reading or writing past the
 * end grows the list, padding with defaultsvalue while check is true. slice and splice take
 * negative positions counted from the end. The constructors, slice and CopyTo give nested
 * ArrayLists a new list one level deep, so a copy's rows are separate lists.
 */
using System;
using System.Collections;
using Welrotec.Core.Utils;
using UnityEngine;

namespace Welrotec.Core.Utils
{
	public class Array
	{

		public ArrayList items;
		public Boolean check = true;
		/// <summary>
		/// Boxed int 0 unless a constructor replaces it; checkArrayLength pads with this value.
		/// </summary>
		public System.Object defaultsvalue = 0;

		/// <summary>
		/// Array(2, 3, 5) makes [[5,5,5],[5,5,5]] and Array(3, 0, 5) makes [5,5,5]; a zero or
		/// negative row gives an empty list. Cells get value itself, so with a null value they hold
		/// null, not defaultsvalue.
		/// </summary>
		public Array (int row = 0, int col = 0, System.Object value = null)
		{
			items = new ArrayList ();
			if (value != null) {
				defaultsvalue = value;
			}
			if (row > 0 && col > 0) {
				for (int i = 0; i < row; i++) {
					ArrayList A = new ArrayList ();
					for (int j = 0; j < col; j++) {
						A.Add (value);
					}
					items.Add (A);
				}
			} else if (row > 0 && col == 0) {
				for (int i = 0; i < row; i++) {
					items.Add (value);
				}
			}
		}
		
		
		/// <summary>
		/// Top-level items are copied and each nested ArrayList is cloned, but ArrayList.Clone is
		/// shallow, so objects inside rows are still shared.
		/// </summary>
		public Array (ArrayList Value)
		{
			items = new ArrayList ();
			for (int i = 0; i < Value.Count; i++) {
				if (Value [i] is ArrayList) {
					items.Add ((Value [i] as ArrayList).Clone ());
				} else {
					items.Add (Value [i]);
				}
			}
		}
		
		/// <summary>
		/// An unrecognised type keeps the padding value 0; "array" sets it to null.
		/// </summary>
		public Array (System.Object type, params System.Object[] args)
		{
			items = new ArrayList ();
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
					items.Add ((args [i] as ArrayList).Clone ());
				} else {
					items.Add (args [i]);
				}
			} 
		}
		
		
		
		
		
		/// <summary>
		/// Out-of-range access pads first: on a 2-item list, this[4] appends three defaultsvalue
		/// entries and then uses slot 4. Negative indexes are not padded, and ArrayList throws.
		/// </summary>
		public System.Object this [int index] {
			get {
				checkArrayLength (items, index);
				return items [index];
			}
			set {
				checkArrayLength (items, index);
				items [index] = value;
			}
		}
		
		/// <summary>
		/// Only the column grows; the row must already hold an ArrayList.
		/// </summary>
		public System.Object this [int row, int col] {
			get {
				ArrayList NArray = items [row] as ArrayList;
				checkArrayLength (NArray, col);
				return NArray [col];
			}
			set {
				ArrayList NArray = items [row] as ArrayList;
				checkArrayLength (NArray, col);
				NArray [col] = value;
			}
		}
		
		
		public int Count {
			get {
				return items.Count;
			}
		}
		
		public int length {
			get {
				return items.Count;
			}
		}
		
		public Boolean Contains (System.Object Value)
		{
			for (int i = 0; i < items.Count; i++) {
				if (System.Object.Equals (items [i], Value)) {
					return true;
				}
			}
			return false;
		}
		
		public void Add (System.Object Value)
		{
			items.Add (Value);
		}
		
		public int IndexOf (object Value)
		{
			return items.IndexOf (Value);
		}
		
		/// <summary>
		/// Returns null on an empty list, whereas shift throws there.
		/// </summary>
		public System.Object pop ()
		{
			if (items.Count > 0) {
				int Index = items.Count - 1;
				object o = items [Index];
				items.RemoveAt (Index);
				return o;
			}
			return null;
		}
		
		public void push (object Value)
		{
			items.Add (Value);
		}
		
		public void reverse ()
		{
			items.Reverse ();
		}
		
		public System.Object shift ()
		{
			object o = items [0];
			items.RemoveAt (0);
			return o;
		}
		
		/// <summary>
		/// An ArrayList argument is spread at the front in its own order: [3] unshift [1,2] gives
		/// [1,2,3]. Returns the new count.
		/// </summary>
		public int unshift (System.Object Value)
		{
			if (Value is ArrayList) {
				int L = (Value as ArrayList).Count;
				for (int i = 0; i < L; i++) {
					items.Insert (i, (Value as ArrayList) [i]);
				}
			} else {
				items.Insert (0, Value);
			} 
			return items.Count;
		}
		
		/// <summary>
		/// An endIndex of 10000 means "to the end". On 5 items, slice(1,3) gives items 1 and 2,
		/// slice(1,-1) copies 5 - 1 - 1 = 3 items from 1, and slice(-2) gives the last two. Invalid
		/// ranges return an empty list instead of throwing.
		/// </summary>
		public ArrayList slice (int startIndex = 0, int endIndex = 10000)
		{
			ArrayList tmp = new ArrayList ();
			if (endIndex < 10000) {
				if (endIndex >= 0) {
					if (startIndex >= 0 && startIndex < endIndex && endIndex <= items.Count) {
						for (int j = startIndex; j < endIndex; j++) {
							if (items [j] is ArrayList) {
								tmp.Add ((items [j] as ArrayList).Clone ());
							} else {
								tmp.Add (items [j]);
							}
						}
					}
				} else {
					int L = items.Count - startIndex - Mathf.CeilToInt (Mathf.Abs (endIndex));
					if (startIndex >= 0 && L > 0) {
						for (int j = 0; j < L; j++) {
							if (items [startIndex + j] is ArrayList) {
								tmp.Add ((items [startIndex + j] as ArrayList).Clone ());
							} else {
								tmp.Add (items [startIndex + j]);
							}
						}
					}
				}
			} else {
				if (startIndex >= 0) {
					for (int j = startIndex; j<items.Count; j++) {	
						if (items [j] is ArrayList) {
							tmp.Add ((items [j] as ArrayList).Clone ());
						} else {
							tmp.Add (items [j]);
						}
					}
				} else {
					int L = items.Count - 1;
					int stopIndex = Mathf.Max (L - Mathf.CeilToInt (Mathf.Abs (startIndex)), -1);
					// Walks back from the last item and inserts at the front, so the result keeps
					// the original order; stopIndex stops at -1, so slice(-9) on 5 items copies
					// all five.
					for (int j = L; j > stopIndex; j--) {
						if (items [j] is ArrayList) {
							tmp.Insert (0, (items [j] as ArrayList).Clone ());
						} else {
							tmp.Insert (0, items [j]);
						}
					}
				}
			}
			
			return tmp;
		}
		
		/// <summary>
		/// Returns the removed items. On [a,b,c,d], splice(1,2,"x") returns [b,c] and leaves
		/// [a,x,d]; deleteCount -1 removes from startIndex to the end, and 0 removes nothing. A
		/// null Value inserts nothing, and an ArrayList Value is spread in order.
		/// </summary>
		public ArrayList splice (int startIndex, int deleteCount = -1, System.Object Value = null)
		{
			ArrayList tmpA = new ArrayList ();
			int i = 0;
			if (startIndex >= 0) {
				if (startIndex < items.Count) {
					if (deleteCount > 0) {
						for (i = 0; i < deleteCount; i++) {
							if (startIndex < items.Count) {
								object item = items [startIndex];
								items.RemoveAt (startIndex);
								tmpA.Add (item);
							} else {
								break;
							}
						}
					}
					if (deleteCount == -1) {
						tmpA = new ArrayList (items.GetRange (startIndex, items.Count - startIndex));
						items.RemoveRange (startIndex, items.Count - startIndex);
					}
					if (Value != null) {
						if (Value is ArrayList) {
							int L = (Value as ArrayList).Count;
							for (i = 0; i < L; i++) {
								items.Insert (startIndex + i, (Value as ArrayList) [i]);
							}
						} else {
							items.Insert (startIndex, Value);
						}
					}
				} else {
					// A startIndex at or past the end removes nothing and appends Value.
					if (Value != null) {
						if (Value is ArrayList) {
							ArrayList list = Value as ArrayList;
							int L = list.Count;
							for (i = 0; i < L; i++) {
							
								items.Add (list [i]);
							}
						} else {
						
							items.Add (Value);
						}
					}
				}
			} else {
				// A negative start counts from the end: -1 on 4 items gives position 3. Here only
				// a positive deleteCount removes, so -1 does not mean "to the end".
				int trueStart = items.Count - Mathf.CeilToInt (Mathf.Abs (startIndex));
				if (trueStart >= 0) {
					if (deleteCount > 0) {
						for (i = 0; i < deleteCount; i++) {
							if (trueStart < items.Count) {
								object item = items [trueStart];
								items.RemoveAt (trueStart);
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
								items.Insert (trueStart + i, (Value as ArrayList) [i]);
							}
						} else {
							items.Insert (trueStart, Value);
						}
					}
				} else {
					// A negative start further back than the list length removes nothing and
					// inserts Value at the front.
					if (Value is ArrayList) {
						ArrayList list = Value as ArrayList;
						int L = list.Count;
						for (i = 0; i < L; i++) {
							items.Insert (i, list [i]);
						}
					} else {
						items.Insert (i, Value);
					}
				}
				
			}
			return tmpA;
		}
		
		/// <summary>
		/// Swaps each position with an index from 0 to L-1, because Random.Range's int upper bound
		/// is exclusive.
		/// </summary>
		public void RandomOrder ()
		{
			object old;
			int L = items.Count;
			int swapIndex = 0;
			for (int j = 0; j<L; j++) {
				swapIndex = UnityEngine.Random.Range (0, L);
				if (j != swapIndex) {
					old = items [swapIndex];
					items [swapIndex] = items [j];
					items [j] = old;
				}
			}
		}
		
		/// <summary>
		/// Appends to TarAry without clearing it; each nested ArrayList becomes a new list whose
		/// elements are shared.
		/// </summary>
		public void CopyTo (Array TarAry)
		{
			for (int j = 0; j<items.Count; j++) {
				if (items [j] is ArrayList) {
					ArrayList tmp = items [j] as ArrayList;
					ArrayList tmpar = new ArrayList ();
					for (int i = 0; i < tmp.Count; i++) {
						tmpar.Add (tmp [i]);
					}
					TarAry.Add (tmpar);
				} else {
					TarAry.Add (items [j]);
				}
			}
		}
		
		/// <summary>
		/// Copies the top level only: nested ArrayLists are the same objects as in items.
		/// </summary>
		public ArrayList CopyCoreTo ()
		{
			ArrayList tmpar = new ArrayList ();
			for (int i = 0; i < items.Count; i++) {
				tmpar.Add (items [i]);
			}
			return tmpar;
		}
		
		/// <summary>
		/// The clone starts with default settings, so the source's defaultsvalue and check are not
		/// carried over.
		/// </summary>
		public Array Clone ()
		{
			Array tmpArray = new Array (0, 0);
			this.CopyTo (tmpArray);
			return tmpArray;
		}
		
		/// <summary>
		/// Declared with new, so it runs only when the static type is Array; a call through object
		/// uses Object.ToString. One nesting level is expanded: [1,[2,3]] prints "[1,[2,3]]".
		/// </summary>
		public new String ToString ()
		{
			String ReString = "[";
			for (int i = 0; i<items.Count; i++) {
				if (items [i] is ArrayList) {
					ArrayList Tmp = items [i] as ArrayList;
					ReString += "[";
					for (int j = 0; j < Tmp.Count; j++) {
						ReString += Tmp [j];
						if (j < Tmp.Count - 1) {
							ReString += ",";
						}
					}
					ReString += "]";
					if (i < items.Count - 1) {
						ReString += ",";
					}
				} else {
					ReString += items [i];
					if (i < items.Count - 1) {
						ReString += ",";
					}
				}
			}
			ReString += "]";
			return ReString;
		}
		
		/// <summary>
		/// Sorts with the default comparer, then reverses for descending order: [3,1,2] becomes
		/// [3,2,1]. Items must be comparable with each other, or ArrayList.Sort throws.
		/// </summary>
		public void Sort ()
		{
			items.Sort ();
			items.Reverse ();
		}
		
		
		
		/// <summary>
		/// Adds one defaultsvalue per recursive call until index fits. With check false nothing is
		/// added, and out-of-range access throws from ArrayList.
		/// </summary>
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
			// After this, every member that uses items throws.
			items = null;
		}
	}

}
