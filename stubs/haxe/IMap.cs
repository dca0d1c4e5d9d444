// Stand-in for the Haxe runtime (C# target): the interface of Haxe's maps.
namespace haxe
{
	public interface IMap
	{
		object get(object k);

		void set(object k, object v);

		bool exists(object k);

		bool remove(object k);

		object keys();

		object iterator();
	}
}
