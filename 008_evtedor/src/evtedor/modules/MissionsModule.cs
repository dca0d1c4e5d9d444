namespace evtedor.modules {
/// <summary>
/// Weight key for the weighted pick of stage quests. It looks up each quest's weight in allQuests
/// by questId and truncates it to int.
/// </summary>
public class MissionsModule_getStageQuest_216__Fun : global::haxe.lang.Function {
	
	
	public MissionsModule_getStageQuest_216__Fun(object allQuests) : base(1, 1) {
		this.allQuests = allQuests;
	}
	
	
	public  object allQuests;
	
	public  override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object quest = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : (__fn_dyn1) );
		return ((double) (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haxe.root.Reflect.field(this.allQuests, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(quest, "questId", 378472541, true))), "weight", 27685240, true))) )) );
	}
	
}


/// <summary>
/// Same weighting for rewards, keyed by rewardId in allRewards.
/// </summary>
public class MissionsModule_getStageQuest_292__Fun : global::haxe.lang.Function {
	
	
	public MissionsModule_getStageQuest_292__Fun(object allRewards) : base(1, 1) {
		this.allRewards = allRewards;
	}
	
	
	public  object allRewards;
	
	public  override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object reward = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : (__fn_dyn1) );
		return ((double) (((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(haxe.root.Reflect.field(this.allRewards, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "rewardId", 443241770, true))), "weight", 27685240, true))) )) );
	}
	
}


/// <summary>
/// Folds condition results into currentCount[0]. Index 1 replaces the count and index 2 adds to it,
/// so the order of results matters; index 0 leaves it unchanged.
/// </summary>
public class MissionsModule_processQuestsCompleteConditions_668__Fun : global::haxe.lang.Function {
	
	
	public MissionsModule_processQuestsCompleteConditions_668__Fun(int[] currentCount) : base(1, 0) {
		this.currentCount = currentCount;
	}
	
	
	public  int[] currentCount;
	
	public  override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.modules.ConditionResult result = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((evtedor.modules.ConditionResult) ((object) (__fn_float1) )) : (((evtedor.modules.ConditionResult) (__fn_dyn1) )) );
		{
			int _g = result.index;
			switch (_g) {
				case 0:
				{
					break;
				}
				
				
				case 1:
				{
					this.currentCount[0] = ((int) (global::haxe.lang.Runtime.toInt(result.@params[0])) );
					break;
				}
				
				
				case 2:
				{
					this.currentCount[0] += ((int) (global::haxe.lang.Runtime.toInt(result.@params[0])) );
					break;
				}
				
				
			}
			
		}
		
		// Always returns true, so iteration is never stopped early.
		return true;
	}
	
}


/// <summary>
/// Same fold as the quest conditions, into completedConditions[0].
/// </summary>
public class MissionsModule_processMissionStartConditions_732__Fun : global::haxe.lang.Function {
	
	
	public MissionsModule_processMissionStartConditions_732__Fun(int[] completedConditions) : base(1, 0) {
		this.completedConditions = completedConditions;
	}
	
	
	public  int[] completedConditions;
	
	public  override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.modules.ConditionResult result = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((evtedor.modules.ConditionResult) ((object) (__fn_float1) )) : (((evtedor.modules.ConditionResult) (__fn_dyn1) )) );
		{
			int _g = result.index;
			switch (_g) {
				case 0:
				{
					break;
				}
				
				
				case 1:
				{
					this.completedConditions[0] = ((int) (global::haxe.lang.Runtime.toInt(result.@params[0])) );
					break;
				}
				
				
				case 2:
				{
					this.completedConditions[0] += ((int) (global::haxe.lang.Runtime.toInt(result.@params[0])) );
					break;
				}
				
				
			}
			
		}
		
		return true;
	}
	
}


} // end namespace rambo.modules
