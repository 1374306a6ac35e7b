// Stand-in for the CircularBuffer library type that SRDebugger's profiler keeps its recent frames in: a fixed-size
// buffer where a new item pushes out the oldest.
using System.Collections;
using System.Collections.Generic;

namespace CircularBuffer
{
	public class CircularBuffer<T> : IEnumerable<T>
	{
		readonly T[] buffer;
		int start, size;

		public CircularBuffer(int capacity)
		{
			buffer = new T[capacity];
		}

		public int Count { get { return size; } }

		public void PushBack(T item)
		{
			buffer[(start + size) % buffer.Length] = item;
			if (size == buffer.Length)
			{
				start = (start + 1) % buffer.Length;
			}
			else
			{
				size++;
			}
		}

		/// <summary>Oldest first.</summary>
		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < size; i++)
			{
				yield return buffer[(start + i) % buffer.Length];
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
