/*
 * Defines two enums on haxe.lang.Enum. The first is TutorialStateOfCommand, whose
 * commandWithOverride and commandWithoutOverride cases carry a stage name, a def value, and either
 * a method field with an argument array or a command name. The second is TutorialPriority, with
 * three cases that carry no data. Data-free cases are exposed as shared static instances.
 * Data-carrying cases are built fresh by static factory methods and override getParams,
 * GetHashCode, Equals and toString, all of which walk the same fields in constructor order.
 */
using System;

using global::System.Collections.Generic;

namespace evtedor.modules
{
	public class TutorialStateOfCommand : global::haxe.lang.Enum
	{
		
		protected TutorialStateOfCommand(int index) : base(index)
		{
		}
		
		public static readonly TutorialStateOfCommand none = new TutorialStateOfCommand_none();
		
		/// <summary>
		/// Names by index line up with the base index each subclass passes: none is 0,
		/// commandWithOverride is 1 and commandWithoutOverride is 2.
		/// </summary>
		protected static new readonly string[] __hx_constructs = new string[]{"none", "commandWithOverride", "commandWithoutOverride"};
		
		/// <summary>
		/// Each call creates a new instance, so two results built from the same arguments are
		/// distinct references and match only through the overridden Equals.
		/// </summary>
		public static TutorialStateOfCommand commandWithOverride(object overridedMethodField, global::haxe.root.Array args, string currentStage, object def)
		{
			return new TutorialStateOfCommand_commandWithOverride(overridedMethodField, args, currentStage, def);
		}
		
		public static TutorialStateOfCommand commandWithoutOverride(string commandName, string currentStage, object def)
		{
			return new TutorialStateOfCommand_commandWithoutOverride(commandName, currentStage, def);
		}
		
	}
	
	public sealed class TutorialStateOfCommand_none : TutorialStateOfCommand
	{
		public TutorialStateOfCommand_none() : base(0)
		{
		}
		
		
		public override string getTag()
		{
			return "none";
		}
		
		
	}
	
}

namespace evtedor.modules
{
	public sealed class TutorialStateOfCommand_commandWithOverride : TutorialStateOfCommand
	{
		/// <summary>
		/// Index 1 ties this case to commandWithOverride in __hx_constructs; the four arguments are
		/// stored as given, with no null checks.
		/// </summary>
		public TutorialStateOfCommand_commandWithOverride(object overridedMethodField, global::haxe.root.Array args, string currentStage, object def) : base(1)
		{
			this.overridedMethodField = overridedMethodField;
			this.args = args;
			this.currentStage = currentStage;
			this.def = def;
		}
		
		
		public readonly object overridedMethodField;
		
		public readonly global::haxe.root.Array args;
		
		public readonly string currentStage;
		
		public readonly object def;
		
		
		/// <summary>
		/// Returns a new Array of the four fields in constructor order, the same order that
		/// GetHashCode, Equals and toString use.
		/// </summary>
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array(new object[]{this.overridedMethodField, this.args, this.currentStage, this.def});
		}
		
		
		public override string getTag()
		{
			return "commandWithOverride";
		}
		
		
		/// <summary>
		/// Mixes the case index 1 with the same four fields Equals compares, so the hash depends
		/// only on the values that decide equality.
		/// </summary>
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(1, new object[]{this.overridedMethodField, this.args, this.currentStage, this.def});
		}

		/// <summary>
		/// Returns true at once for the same reference, then rejects null or any other type, and
		/// finally compares the four fields in turn with Type.enumEq, returning false at the first
		/// mismatch.
		/// </summary>
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			// The as cast gives null both for a null argument and for any other type, including
			// the other TutorialStateOfCommand cases, so each of those ends as false.
			TutorialStateOfCommand_commandWithOverride otherCommand = other as TutorialStateOfCommand_commandWithOverride;
			if (otherCommand == null)
			{
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.overridedMethodField, otherCommand.overridedMethodField)))
			{
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.args, otherCommand.args)))
			{
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.currentStage, otherCommand.currentStage)))
			{
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.def, otherCommand.def)))
			{
				return false;
			}
			
			
			return true;
		}
		
		
		/// <summary>
		/// Builds the text from the tag and the four fields through paramsToString, in the same
		/// field order as getParams.
		/// </summary>
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString("commandWithOverride", new object[]{this.overridedMethodField, this.args, this.currentStage, this.def});
		}
		
		
	}
	
}

namespace evtedor.modules
{
	public sealed class TutorialStateOfCommand_commandWithoutOverride : TutorialStateOfCommand
	{
		/// <summary>
		/// Index 2 marks commandWithoutOverride; in place of commandWithOverride's method field and
		/// argument array, this case keeps a command name.
		/// </summary>
		public TutorialStateOfCommand_commandWithoutOverride(string commandName, string currentStage, object def) : base(2)
		{
			this.commandName = commandName;
			this.currentStage = currentStage;
			this.def = def;
		}
		
		
		public readonly string commandName;
		
		public readonly string currentStage;
		
		public readonly object def;
		
		
		public override global::haxe.root.Array getParams()
		{
			return new global::haxe.root.Array(new object[]{this.commandName, this.currentStage, this.def});
		}
		
		
		public override string getTag()
		{
			return "commandWithoutOverride";
		}
		
		
		/// <summary>
		/// Uses index 2, so the hash carries a different case index from commandWithOverride even
		/// when the two hold the same currentStage and def.
		/// </summary>
		public override int GetHashCode()
		{
			return global::haxe.lang.Enum.paramsGetHashCode(2, new object[]{this.commandName, this.currentStage, this.def});
		}

		/// <summary>
		/// Follows the same steps as commandWithOverride's Equals, but over three fields: a
		/// reference check, a type check, then commandName, currentStage and def through
		/// Type.enumEq.
		/// </summary>
		public override bool Equals(object other)
		{
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			
			TutorialStateOfCommand_commandWithoutOverride otherCommand = other as TutorialStateOfCommand_commandWithoutOverride;
			if (otherCommand == null)
			{
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.commandName, otherCommand.commandName)))
			{
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.currentStage, otherCommand.currentStage)))
			{
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.def, otherCommand.def)))
			{
				return false;
			}
			
			
			return true;
		}
		
		
		public override string toString()
		{
			return global::haxe.lang.Enum.paramsToString("commandWithoutOverride", new object[]{this.commandName, this.currentStage, this.def});
		}
		
		
	}
	
}

namespace evtedor.modules
{
	/// <summary>
	/// Three data-free cases, dropCurrent at 0, atTopOfQueue at 1 and atBottomOfQueue at 2, each
	/// exposed as one shared static readonly instance.
	/// </summary>
	public class TutorialPriority : global::haxe.lang.Enum
	{
		
		protected TutorialPriority(int index) : base(index)
		{
		}
		
		public static readonly TutorialPriority dropCurrent = new TutorialPriority_dropCurrent();
		
		public static readonly TutorialPriority atTopOfQueue = new TutorialPriority_atTopOfQueue();
		
		public static readonly TutorialPriority atBottomOfQueue = new TutorialPriority_atBottomOfQueue();
		
		protected static new readonly string[] __hx_constructs = new string[]{"dropCurrent", "atTopOfQueue", "atBottomOfQueue"};
		
	}
	
}

namespace evtedor.modules
{
	public sealed class TutorialPriority_dropCurrent : TutorialPriority
	{
		public TutorialPriority_dropCurrent() : base(0)
		{
		}
		
		
		public override string getTag()
		{
			return "dropCurrent";
		}
		
		
	}
	
}

namespace evtedor.modules
{
	public sealed class TutorialPriority_atTopOfQueue : TutorialPriority
	{
		public TutorialPriority_atTopOfQueue() : base(1)
		{
		}
		
		
		public override string getTag()
		{
			return "atTopOfQueue";
		}
		
		
	}
	
}

namespace evtedor.modules
{
	public sealed class TutorialPriority_atBottomOfQueue : TutorialPriority
	{
		public TutorialPriority_atBottomOfQueue() : base(2)
		{
		}
		
		
		public override string getTag()
		{
			return "atBottomOfQueue";
		}
		
		
	}
}
