/*
 * Models game events as a Haxe-style enum. Event derives from haxe.lang.Enum, and each case class
 * here is a sealed subclass that passes its case index to the base constructor and keeps its
 * arguments in readonly fields. Event's static members hand out one shared instance for each
 * argument-free case and build a new case object per call for the rest. The case classes answer
 * the enum runtime through getTag, getParams, toString, GetHashCode and Equals, and the members
 * that list arguments use constructor order. For the cases shown, the index passed to base equals
 * the tag's position in __hx_constructs, so OpenChest passes 4 and is the fifth name there.
 */
using haxe.root;
using haxe.lang;

namespace evtedor
{
    public sealed class Event_ChangeRating : Event
    {
        /// <summary>
        /// Index 0 is the position of "ChangeRating" in __hx_constructs and is repeated as the
        /// literal in GetHashCode, so the base call, the hash literal and the array position have
        /// to change together.
        /// </summary>
        public Event_ChangeRating(int delta, int newValue) : base(0)
        {
            {
                {
                    this.delta = delta;
                    this.newValue = newValue;
                }

            }
        }
        /// <summary>
        /// Builds a new Array&lt;object&gt; on each call, boxing delta and then newValue, so
        /// changes to the returned array do not reach the event's readonly fields.
        /// </summary>
        public override Array getParams()
        {
            return new Array<object>(new object[] { this.delta, this.newValue });
        }

        public override string getTag()
        {
            return "ChangeRating";
        }

        /// <summary>
        /// Hashes the case index together with the same argument list that Equals compares, so
        /// ChangeRating(5, 1200) and a separately built ChangeRating(5, 1200) feed identical inputs
        /// to paramsGetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            return haxe.lang.Enum.paramsGetHashCode(0, new object[] { this.delta, this.newValue });
        }

        /// <summary>
        /// Value equality. The same instance short-circuits to true. Null, any other type, or
        /// another case with equal arguments gives false. Otherwise each argument is compared with
        /// Type.enumEq in constructor order, and the first mismatch returns false, e.g. (5, 1200)
        /// against (5, 1201) fails on newValue.
        /// </summary>
        public override bool Equals(object other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            else
            {
                evtedor.Event_ChangeRating enumOther = other as evtedor.Event_ChangeRating;
                if (enumOther == null) return false;
                if (!haxe.root.Type.enumEq(this.delta, enumOther.delta))
                {
                    return false;
                }

                if (!haxe.root.Type.enumEq(this.newValue, enumOther.newValue))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Produces the tag followed by the argument values through paramsToString; the tag string
        /// must stay identical to getTag and to the __hx_constructs entry.
        /// </summary>
        public override string toString()
        {
            return haxe.lang.Enum.paramsToString("ChangeRating", new object[] { this.delta, this.newValue });
        }

        public readonly int delta;

        public readonly int newValue;
    }

    public sealed class Event_BoostHero : Event
    {
        /// <summary>
        /// Index 1 matches "BoostHero" as the second entry of __hx_constructs and the literal used
        /// in GetHashCode.
        /// </summary>
        public Event_BoostHero(int heroId, int numLevels, int expAmount) : base(1)
        {
            {
                {
                    this.heroId = heroId;
                    this.numLevels = numLevels;
                    this.expAmount = expAmount;
                }

            }
        }
        /// <summary>
        /// Arguments come out as heroId, numLevels, expAmount, the constructor order, even though
        /// the fields below are declared in another order; Equals, GetHashCode and toString use
        /// that same order.
        /// </summary>
        public override Array getParams()
        {
            return new Array<object>(new object[] { this.heroId, this.numLevels, this.expAmount });
        }

        public override string getTag()
        {
            return "BoostHero";
        }

        public override int GetHashCode()
        {
            return haxe.lang.Enum.paramsGetHashCode(1, new object[] { this.heroId, this.numLevels, this.expAmount });
        }

        /// <summary>
        /// Same pattern as ChangeRating across three arguments: a BoostHero with the same heroId
        /// and numLevels but a different expAmount is unequal, and the check reaches expAmount only
        /// after the first two match.
        /// </summary>
        public override bool Equals(object other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            else
            {
                evtedor.Event_BoostHero enumOther = other as evtedor.Event_BoostHero;
                if (enumOther == null) return false;
                if (!haxe.root.Type.enumEq(this.heroId, enumOther.heroId))
                {
                    return false;
                }

                if (!haxe.root.Type.enumEq(this.numLevels, enumOther.numLevels))
                {
                    return false;
                }

                if (!haxe.root.Type.enumEq(this.expAmount, enumOther.expAmount))
                {
                    return false;
                }

                return true;
            }
        }

        public override string toString()
        {
            return haxe.lang.Enum.paramsToString("BoostHero", new object[] { this.heroId, this.numLevels, this.expAmount });
        }

        /// <summary>
        /// Field declaration order has no effect here, since every member of this class that lists
        /// arguments names them one by one.
        /// </summary>
        public readonly int expAmount;

        public readonly int heroId;

        public readonly int numLevels;
    }

    public sealed class Event_SpendResource : Event
    {
        /// <summary>
        /// Index 2 ties this case to "SpendResource" in __hx_constructs; in Equals, name is
        /// compared before amount.
        /// </summary>
        public Event_SpendResource(string name, int amount) : base(2)
        {
            {
                {
                    this.name = name;
                    this.amount = amount;
                }

            }
        }
        public override Array getParams()
        {
            return new Array<object>(new object[] { this.name, this.amount });
        }

        public override string getTag()
        {
            return "SpendResource";
        }

        public override int GetHashCode()
        {
            return haxe.lang.Enum.paramsGetHashCode(2, new object[] { this.name, this.amount });
        }

        public override bool Equals(object other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            else
            {
                evtedor.Event_SpendResource enumOther = other as evtedor.Event_SpendResource;
                if (enumOther == null) return false;
                if (!haxe.root.Type.enumEq(this.name, enumOther.name))
                {
                    return false;
                }

                if (!haxe.root.Type.enumEq(this.amount, enumOther.amount))
                {
                    return false;
                }

                return true;
            }
        }

        public override string toString()
        {
            return haxe.lang.Enum.paramsToString("SpendResource", new object[] { this.name, this.amount });
        }

        public readonly int amount;

        public readonly string name;
    }

    public sealed class Event_GainResource : Event
    {
        /// <summary>
        /// Index 3 matches "GainResource". The third argument is a ResourceChangeReason, so two
        /// gains of the same name and amount are still unequal when their source differs.
        /// </summary>
        public Event_GainResource(string name, int amount, evtedor.ResourceChangeReason source) : base(3)
        {
            {
                {
                    this.name = name;
                    this.amount = amount;
                    this.source = source;
                }

            }
        }
        public override Array getParams()
        {
            return new Array<object>(new object[] { this.name, this.amount, this.source });
        }

        public override string getTag()
        {
            return "GainResource";
        }

        public override int GetHashCode()
        {
            return haxe.lang.Enum.paramsGetHashCode(3, new object[] { this.name, this.amount, this.source });
        }

        public override bool Equals(object other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            else
            {
                evtedor.Event_GainResource enumOther = other as evtedor.Event_GainResource;
                if (enumOther == null) return false;
                if (!haxe.root.Type.enumEq(this.name, enumOther.name))
                {
                    return false;
                }

                if (!haxe.root.Type.enumEq(this.amount, enumOther.amount))
                {
                    return false;
                }

                // source is compared with Type.enumEq like the other arguments, so it takes part
                // in equality and, through GetHashCode, in hashing.
                if (!haxe.root.Type.enumEq(this.source, enumOther.source))
                {
                    return false;
                }

                return true;
            }
        }

        public override string toString()
        {
            return haxe.lang.Enum.paramsToString("GainResource", new object[] { this.name, this.amount, this.source });
        }

        public readonly int amount;

        public readonly string name;

        public readonly evtedor.ResourceChangeReason source;
    }

    public sealed class Event_OpenChest : Event
    {
        /// <summary>
        /// Index 4 matches "OpenChest"; with a single argument, equality and hashing depend only on
        /// defId.
        /// </summary>
        public Event_OpenChest(string defId) : base(4)
        {
            {
                {
                    this.defId = defId;
                }

            }
        }
        public override Array getParams()
        {
            return new Array<object>(new object[] { this.defId });
        }

        public override string getTag()
        {
            return "OpenChest";
        }

        public override int GetHashCode()
        {
            return haxe.lang.Enum.paramsGetHashCode(4, new object[] { this.defId });
        }

        public override bool Equals(object other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            else
            {
                evtedor.Event_OpenChest enumOther = other as evtedor.Event_OpenChest;
                if (enumOther == null) return false;
                if (!haxe.root.Type.enumEq(this.defId, enumOther.defId))
                {
                    return false;
                }

                return true;
            }
        }

        public override string toString()
        {
            return haxe.lang.Enum.paramsToString("OpenChest", new object[] { this.defId });
        }

        public readonly string defId;
    }

    /// <summary>
    /// Base of the case classes. Event adds no instance fields of its own; the protected
    /// constructor forwards the case index to haxe.lang.Enum.
    /// </summary>
    public class Event : haxe.lang.Enum
    {
        protected Event(int index) : base(index)
        {
        }

        /// <summary>
        /// Argument-free cases are static readonly instances, so every use of Event.FinishMission
        /// and its siblings refers to one object created when Event is initialised.
        /// </summary>
        public static readonly evtedor.Event FinishMission = new evtedor.Event_FinishMission();

        public static readonly evtedor.Event JoinClan = new evtedor.Event_JoinClan();

        public static readonly evtedor.Event CollectContractReward = new evtedor.Event_CollectContractReward();

        public static readonly evtedor.Event ResearchComplete = new evtedor.Event_ResearchComplete();

        public static readonly evtedor.Event DefendBase = new evtedor.Event_DefendBase();

        /// <summary>
        /// Factories for argument-carrying cases build a new object per call. Two calls with equal
        /// arguments give distinct instances, which for the cases shown compare equal through their
        /// Equals overrides rather than by reference.
        /// </summary>
        public static evtedor.Event CraftEquipment(string consumableId, int amount)
        {
            return new evtedor.Event_CraftEquipment(consumableId, amount);
        }
        public static evtedor.Event FuseHero(string defId)
        {
            return new evtedor.Event_FuseHero(defId);
        }
        public static evtedor.Event AddHeroParts(string defId, int amount)
        {
            return new evtedor.Event_AddHeroParts(defId, amount);
        }
        public static evtedor.Event FinishTournament(bool winTopLeagueStraight)
        {
            return new evtedor.Event_FinishTournament(winTopLeagueStraight);
        }
        public static evtedor.Event FinishClanWar(bool victory)
        {
            return new evtedor.Event_FinishClanWar(victory);
        }
        public static evtedor.Event GainHeroBoostConsumables(string type, int count)
        {
            return new evtedor.Event_GainHeroBoostConsumables(type, count);
        }
        public static evtedor.Event GainReputation(string type, int amount)
        {
            return new evtedor.Event_GainReputation(type, amount);
        }
        public static evtedor.Event DonateClanResource(string type, int amount)
        {
            return new evtedor.Event_DonateClanResource(type, amount);
        }
        public static evtedor.Event CompleteMission(string queueDefId)
        {
            return new evtedor.Event_CompleteMission(queueDefId);
        }
        public static evtedor.Event CollectHeroTomb(int fuse)
        {
            return new evtedor.Event_CollectHeroTomb(fuse);
        }
        public static evtedor.Event AddHero(string defId)
        {
            return new evtedor.Event_AddHero(defId);
        }
        /// <summary>
        /// BattleEnd and CaptureCell carry a battle.ProcessResult reference alongside plain values.
        /// </summary>
        public static evtedor.Event BattleEnd(evtedor.battle.ProcessResult result, bool player, int level)
        {
            return new evtedor.Event_BattleEnd(result, player, level);
        }
        public static evtedor.Event ClearObstacle(string defId)
        {
            return new evtedor.Event_ClearObstacle(defId);
        }
        public static evtedor.Event BuildMapItem(string defId)
        {
            return new evtedor.Event_BuildMapItem(defId);
        }
        public static evtedor.Event UpgradeMapItem(string defId, int level)
        {
            return new evtedor.Event_UpgradeMapItem(defId, level);
        }
        public static evtedor.Event LoseCell(string cellId)
        {
            return new evtedor.Event_LoseCell(cellId);
        }
        public static evtedor.Event CaptureCell(evtedor.battle.ProcessResult result, string cellId, bool player)
        {
            return new evtedor.Event_CaptureCell(result, cellId, player);
        }
        public static evtedor.Event OpenCell(string cellId)
        {
            return new evtedor.Event_OpenCell(cellId);
        }
        public static evtedor.Event OpenChest(string defId)
        {
            return new evtedor.Event_OpenChest(defId);
        }
        /// <summary>
        /// GainResource needs a ResourceChangeReason, while SpendResource carries only a name and
        /// an amount.
        /// </summary>
        public static evtedor.Event GainResource(string name, int amount, evtedor.ResourceChangeReason source)
        {
            return new evtedor.Event_GainResource(name, amount, source);
        }
        public static evtedor.Event SpendResource(string name, int amount)
        {
            return new evtedor.Event_SpendResource(name, amount);
        }
        public static evtedor.Event BoostHero(int heroId, int numLevels, int expAmount)
        {
            return new evtedor.Event_BoostHero(heroId, numLevels, expAmount);
        }
        public static evtedor.Event ChangeRating(int delta, int newValue)
        {
            return new evtedor.Event_ChangeRating(delta, newValue);
        }
        public static evtedor.Event Duel(string gameId, int deltaDuelScore)
        {
            return new evtedor.Event_Duel(gameId, deltaDuelScore);
        }
        public static evtedor.Event CompleteContract(int contractTotalValue)
        {
            return new evtedor.Event_CompleteContract(contractTotalValue);
        }
        public static evtedor.Event AddHeroSkill(int heroId, string skill)
        {
            return new evtedor.Event_AddHeroSkill(heroId, skill);
        }
        
        /// <summary>
        /// Case names in index order: a case's index is its position here, and getTag must return
        /// the same string. A new case therefore has to sit at the position its constructor passes
        /// to base.
        /// </summary>
        protected static readonly string[] __hx_constructs = new string[] { "ChangeRating", "BoostHero", "SpendResource", "GainResource", "OpenChest", "OpenCell", "CaptureCell", "LoseCell", "UpgradeMapItem", "BuildMapItem", "ClearObstacle", "BattleEnd", "ResearchComplete", "DefendBase", "AddHero", "CollectHeroTomb", "CompleteMission", "JoinClan", "DonateClanResource", "CollectContractReward", "GainReputation", "GainHeroBoostConsumables", "FinishMission", "FinishClanWar", "FinishTournament", "AddHeroParts", "FuseHero", "CraftEquipment", "AddHeroSkill", "CompleteContract", "Duel" };
    }
}
