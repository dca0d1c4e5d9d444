using Elravan.Log;
using System;

namespace Server
{
	/// <summary>
	/// Counts nested blocks. Blocked fires only on the change from zero to positive, and Unblocked
	/// only on the change back to zero.
	/// </summary>
	public class Blocker : IDisposable
	{
		private int _blockCounts = 0;
		private bool _isDisposed;

		public Blocker(string name, bool enableLogging = true)
		{
			Name = name;
			EnableLogging = enableLogging;
		}

		public bool EnableLogging { get; private set; }

		public string Name { get; private set; }

		private int BlockCounts
		{
			get
			{
				return _blockCounts;
			}

			set
			{
				if (EnableLogging)
					Tracer.Log($"Blocker {Name} blocks count changed from {_blockCounts} to {value}", TagType.Helper);

				bool wasBlocked = IsBlocked;

				_blockCounts = value;

				// Changes that stay on one side of zero, such as 2 to 1, raise no event.
				if (wasBlocked == IsBlocked)
					return;

				if (IsBlocked)
				{
					Blocked();
					return;
				}

				Unblocked();
			}
		}

		public bool IsBlocked { get { return _blockCounts > 0; } }

		public event Action Blocked = () => { };

		public event Action Unblocked = () => { };

		/// <summary>
		/// Each token raises the count once when created and lowers it once on its first Dispose.
		/// Every token must be disposed before Unblocked fires.
		/// </summary>
		public IDisposable Block(string tokenName)
		{
			return new BlockToken(this, tokenName);
		}

		public void Dispose()
		{
			_isDisposed = true;

			Blocked = null;
			Unblocked = null;
		}

		private class BlockToken : IDisposable
		{
			private readonly Blocker _owner;
			private readonly string _name;
			private bool _disposed;

			public BlockToken(Blocker owner, string name)
			{
				_owner = owner;
				_name = name;

				if (_owner.EnableLogging)
					Tracer.Log($"BlockToken was created. token '{name}' and blocker '{_owner.Name}' ", TagType.Helper);

				_owner.BlockCounts++;
			}

			public void Dispose()
			{
				if (_disposed)
				{
					if (_owner.EnableLogging)
						Tracer.LogWarning($"BlockToken.Dispose called twice. token '{_name}' and blocker '{_owner.Name}'", TagType.Helper);
					return;
				}

				if (_owner.EnableLogging)
					Tracer.Log($"BlockToken was disposed. token '{_name}' and blocker '{_owner.Name}'", TagType.Helper);

				_disposed = true;
				// Once the blocker is disposed, tokens stop touching the count.
				if (!_owner._isDisposed)
					_owner.BlockCounts--;
			}
		}
	}
}
