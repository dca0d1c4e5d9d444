/*
 * Exercises the core storage and service layers. DataStorage holds parsed JSON and applies
 * path-addressed writes and deletes, and every accepted write is recorded in the shared
 * TransactionManager's changes. ServiceProcessor runs queued services through registered handlers
 * and records each use there as well. The last test checks that OrderedSerializer output does not
 * depend on field insertion order.
 */
using evtedor.core;
using haxe.root;
using Xunit;

namespace Rambo.Tests
{
	public class CoreTests
	{
		/// <summary>
		/// Paths are haxe Arrays of keys, one per level.
		/// </summary>
		static Array Path(params object[] keys)
		{
			return new Array<object>(keys);
		}

		static DataStorage Storage(TransactionManager transaction, string state)
		{
			DataStorage storage = new DataStorage(transaction);
			storage.setData(haxe.Json.parse(state));
			return storage;
		}

		[Fact]
		public void StorageWritesComeBackInTheDataAndAsChanges()
		{
			TransactionManager transaction = new TransactionManager();
			DataStorage storage = Storage(transaction, "{\"self\":{\"player\":{\"name\":\"Bob\",\"rating\":10}},\"map\":{\"id\":\"m1\"}}");

			storage._set(Path("self", "player", "rating"), 12);
			// The write succeeds and reads back although the state has no heroes key under self.
			storage._set(Path("self", "heroes", "7", "level"), 3);
			storage._delete(Path("self", "player", "name"));

			Assert.Equal(12, haxe.lang.Runtime.toInt(storage._get(Path("self", "player", "rating"))));
			Assert.Equal(3, haxe.lang.Runtime.toInt(storage._get(Path("self", "heroes", "7", "level"))));
			Assert.False(Reflect.hasField(storage._get(Path("self", "player")), "name"));
			// Two sets and one delete, recorded in call order.
			Assert.Equal(3, transaction.changes.length);
			Change_Set set = Assert.IsType<Change_Set>(transaction.changes[0]);
			Assert.Equal("self.player.rating", set.path.join("."));
			Assert.Equal(12, haxe.lang.Runtime.toInt(set.newValue));
			Assert.Equal("self.player.name", Assert.IsType<Change_Delete>(transaction.changes[2]).path.join("."));
		}

		[Fact]
		public void LockedStorageAndAnotherPlayersMapRefuseWrites()
		{
			TransactionManager transaction = new TransactionManager();
			DataStorage storage = Storage(transaction, "{\"self\":{},\"map\":{\"items\":{}},\"owner\":{\"userId\":\"u2\"}}");

			// With the owner set to u2, a write under map is refused while
			// validateStorageModification is on; the write under self below still goes through.
			Assert.ThrowsAny<System.Exception>(() => storage._set(Path("map", "items", "1"), 1));
			storage._set(Path("self", "x"), 1);
			storage.writeLock = true;
			// writeLock refuses writes that would otherwise pass.
			Assert.ThrowsAny<System.Exception>(() => storage._set(Path("self", "x"), 2));
			storage.writeLock = false;
			storage.validateStorageModification = false;
			storage._set(Path("map", "items", "1"), 1);

			Assert.Equal(1, haxe.lang.Runtime.toInt(storage._get(Path("self", "x"))));
			// Only the two accepted writes are recorded; the refused ones leave no change.
			Assert.Equal(2, transaction.changes.length);
		}

		[Fact]
		public void ServiceResultsRunTheirHandlerAndAreMarkedUsed()
		{
			TransactionManager transaction = new TransactionManager();
			evtedor.services.ServiceProcessor processor = new evtedor.services.ServiceProcessor(transaction);
			processor.handlers.set("lockMap", new evtedor.services.handlers.NoopHandler());
			processor.addServices((Array<object>) haxe.Json.parse("[{\"id\":\"s1\",\"type\":\"lockMap\",\"data\":{}}]"));

			// The handler runs and the service is recorded as a Change_UseService with its id.
			processor.useServices(1000);

			Assert.Equal("s1", Assert.IsType<Change_UseService>(transaction.changes[0]).id);
			processor.addServices((Array<object>) haxe.Json.parse("[{\"id\":\"s2\",\"type\":\"unknown\",\"data\":{}}]"));
			// A service type with no registered handler throws.
			Assert.ThrowsAny<System.Exception>(() => processor.useServices(2000));
		}

		[Fact]
		public void OrderedSerializerWritesFieldsInTheSameOrderWhateverTheirInsertion()
		{
			object a = haxe.Json.parse("{\"b\":1,\"a\":{\"y\":2,\"x\":[1,2]}}");
			object b = haxe.Json.parse("{\"a\":{\"x\":[1,2],\"y\":2},\"b\":1}");

			Assert.Equal(OrderedSerializer.run(a), OrderedSerializer.run(b));
			object copy = CopyObject.copyObjectDynamic(a);
			Reflect.setField(Reflect.field(copy, "a"), "y", 3);
			// Changing the copy leaves a as it was, so its output still equals b's.
			Assert.Equal(OrderedSerializer.run(a), OrderedSerializer.run(b));
		}
	}
}
