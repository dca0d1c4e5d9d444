/*
 * Describes one tutorial stage: a required ordered list of TutorAction entries plus optional stage
 * args, two flags, a next-stage name, a priority and a restriction. Only actions is read
 * unconditionally. Every other field is guarded by Reflect.hasField and stays null when absent,
 * which is why the flags and the priority are nullable.
 */
namespace lanvetor.rambo.defData
{
	public class TutorStage
	{
		protected TutorAction[] _actions;
		protected TutorStageArg _args;
		protected bool? _disableStatistics;
		protected bool? _mainTutor;
		protected string _nextStage;
		protected int? _priority;
		protected RestrictionsDef _restriction;

		public TutorStage(object value)
		{
			// Array mapping
			haxe.root.Array valueArray33 = (haxe.root.Array)haxe.lang.Runtime.getField(value, "actions", 1731068925, true);
			int lenArray33 = valueArray33.length;
			TutorAction[] outputArray33 = new TutorAction[lenArray33];
			while (lenArray33-- > 0)
			{
				outputArray33[lenArray33] = new TutorAction(valueArray33.__get(lenArray33));
			}
			_actions = outputArray33;
			// This args is a TutorStageArg object, distinct from the per-action args dictionaries
			// that TutorAction parses.
			if (haxe.root.Reflect.hasField(value, "args"))
			{
				_args = new TutorStageArg(haxe.lang.Runtime.getField(value, "args", 1081380189, true));
			}
			if (haxe.root.Reflect.hasField(value, "disableStatistics"))
			{
				// Nullable bools let callers tell an absent disableStatistics or mainTutor from an
				// explicit false.
				_disableStatistics = new bool?(haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "disableStatistics", 1137751851, true)));
			}
			if (haxe.root.Reflect.hasField(value, "mainTutor"))
			{
				_mainTutor = new bool?(haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "mainTutor", 835547325, true)));
			}
			if (haxe.root.Reflect.hasField(value, "nextStage"))
			{
				// nextStage is kept as a plain string. Nothing here checks that a stage with that
				// name exists.
				_nextStage = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "nextStage", 726697163, true));
			}
			if (haxe.root.Reflect.hasField(value, "priority"))
			{
				_priority = new int?(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "priority", 993950564, true)));
			}
			if (haxe.root.Reflect.hasField(value, "restriction"))
			{
				// The restriction is built by type name through ChildClassFactory, the same way
				// the template classes build theirs.
				_restriction = (RestrictionsDef)ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
		}
		public RestrictionsDef restriction
		{
			get
			{
				return _get_restriction();
			}
		}

		public int? priority
		{
			get
			{
				return _get_priority();
			}
		}

		public string nextStage
		{
			get
			{
				return _get_nextStage();
			}
		}

		public bool? mainTutor
		{
			get
			{
				return _get_mainTutor();
			}
		}

		public bool? disableStatistics
		{
			get
			{
				return _get_disableStatistics();
			}
		}

		public TutorStageArg args
		{
			get
			{
				return _get_args();
			}
		}

		public TutorAction[] actions
		{
			get
			{
				return _get_actions();
			}
		}

		protected TutorAction[] _get_actions()
		{
			return _actions;
		}

		protected TutorStageArg _get_args()
		{
			return _args;
		}

		protected bool? _get_disableStatistics()
		{
			return _disableStatistics;
		}

		protected bool? _get_mainTutor()
		{
			return _mainTutor;
		}

		protected string _get_nextStage()
		{
			return _nextStage;
		}

		protected int? _get_priority()
		{
			return _priority;
		}

		protected RestrictionsDef _get_restriction()
		{
			return _restriction;
		}
	}
}
