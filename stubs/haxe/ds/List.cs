// Stand-in for the Haxe runtime (C# target): Haxe's linked List.
using haxe.lang;

namespace haxe.ds
{
	/// <summary>
	/// Only add, push and remove are here, while haxe.ds.List also has pop, first, last, isEmpty,
	/// clear, iterator and more.
	/// </summary>
	public class List
	{
		public _List.ListNode h;

		public _List.ListNode q;

		public int length;

		public void add(object item)
		{
			_List.ListNode x = new _List.ListNode(item, null);
			if (this.h == null)
			{
				this.h = x;
			}
			else
			{
				this.q.next = x;
			}
			this.q = x;
			this.length++;
		}

		public void push(object item)
		{
			this.h = new _List.ListNode(item, this.h);
			if (this.q == null)
			{
				this.q = this.h;
			}
			this.length++;
		}

		/// <summary>
		/// Removes the first element equal to v (as Haxe == compares).
		/// </summary>
		public bool remove(object v)
		{
			_List.ListNode prev = null;
			for (_List.ListNode l = this.h; l != null; prev = l, l = l.next)
			{
				if (Runtime.eq(l.item, v))
				{
					if (prev == null)
					{
						this.h = l.next;
					}
					else
					{
						prev.next = l.next;
					}
					if (this.q == l)
					{
						this.q = prev;
					}
					this.length--;
					return true;
				}
			}
			return false;
		}
	}
}

namespace haxe.ds._List
{
	public class ListNode
	{
		public object item;

		public ListNode next;

		public ListNode(object item, ListNode next)
		{
			this.item = item;
			this.next = next;
		}
	}
}
