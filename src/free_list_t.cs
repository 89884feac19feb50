/*
 * Keeps a pool of pre-built T objects: alloc pops the last pooled one, or builds and logs a new
 * one when the pool is empty, and free pushes an object back for reuse.
 */
using System;
using System.Collections.Generic;

namespace game
{
	public class free_list_t<T> where T : new()
	{
		public free_list_t(int elem_num)
		{
			elems = new List<T>();
			for (int i=0; i<elem_num; i++)
				elems.Add(new T());
		}
		
		public T alloc()
		{
			T elem;
			if (elems.Count > 0)
			{
				//pull a free one
				elem = elems[elems.Count-1];
				elems.RemoveAt(elems.Count-1);
			}
			else
			{
				//alloc a new one
				elem = new T();
				Console.WriteLine( string.Format("new {0}", elem.ToString()) );
			}
			return elem;
		}
		
		public void free(T t)
		{
			elems.Add(t);
		}
		
		private List<T> elems;
	}
}
