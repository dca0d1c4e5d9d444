/*
 * Wraps a clan member's rank in a comparable value type that answers permission checks and
 * supplies a limit group, localized display text and a display colour. Roles are parsed
 * case-insensitively from their names, and null or empty gives None. Rank follows the enum values:
 * a lower number is a higher rank, so Leader is highest and None is last. Colours sit in one
 * static table shared by all instances, and InitializeColors must fill it before Color is read,
 * otherwise an error is logged.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Clan
{
    public struct ClanMemberRole : IMapEditableRestriction, IComparable<ClanMemberRole>
	{
        /// <summary>
        /// Declaration order gives the ranks 0 to 4. None is 100, so it ranks below every real role
        /// in IsUpwards and CompareTo.
        /// </summary>
        private enum Role
	    {
	        Leader,
            Coleader,
            Officer,
            Defender,
            Soldier,
            None = 100
	    }

        /// <summary>
        /// Shared by all instances. InitializeColors fills it and Color reads it.
        /// </summary>
        private static readonly Dictionary<Role, Color> _roleColors = new Dictionary<Role, Color>();
        private readonly Role _role;

        private ClanMemberRole(Role role)
        {
            _role = role;
        }

        public string LimitGroupId
        {
            get
            {
                // Coleader and Officer share the "officer" group id. Every other role uses its own
                // lower-case name, so Defender gives "defender".
                if (_role == Role.Coleader || _role == Role.Officer)
                {
                    return Role.Officer.ToString().ToLower();
                }
                else
                {
                    return _role.ToString().ToLower();
                }
            }
        }

        public string[] GetLimitGroup
        {
            get
            {
                // Coleader and Officer each list both names as their group. Any other role lists
                // only itself.
                if (_role == Role.Coleader || _role == Role.Officer)
                {
                    return new string[] {
                        Role.Coleader.ToString().ToLower(),
                        Role.Officer.ToString().ToLower()
                    };
                }
                else
                {
                    return new string[] {
                        _role.ToString().ToLower()
                    };
                }
            }
        }

	    /// <summary>
	    /// Builds one instance per enum value except None by passing the lower-case name back
	    /// through Create. Enum.GetValues sorts by value, so the result runs from Leader to
	    /// Soldier.
	    /// </summary>
	    public static ClanMemberRole[] GetValues()
	    {
            var values = Enum.GetValues(typeof (Role));
			var roles = new List<ClanMemberRole>();
			for (var i = 0; i < values.Length; i++)
			{
			    var role = (Role) values.GetValue(i);
			    if (role != Role.None)
					roles.Add(Create(values.GetValue(i).ToString().ToLower()));
			}
            return roles.ToArray();
	    }

        /// <summary>
        /// Keys are role names and values are hex colours. A repeated call overwrites existing
        /// entries instead of failing on duplicate keys.
        /// </summary>
        public static void InitializeColors(DefData defs)
        {
            foreach (var color in defs.clan.roleNameColors)
            {
                var role = Create(color.Key)._role;
                var newColor = Converter.HexToColor(color.Value);
                if (_roleColors.ContainsKey(role))
                {
                    _roleColors[role] = newColor;
                }
                else
                {
                    _roleColors.Add(role, newColor);
                }
            }
        }

	    /// <summary>
	    /// A null member yields None through the null-conditional access.
	    /// </summary>
	    public static ClanMemberRole Create(ClanMember member)
	    {
	        return Create(member?.role);
	    }

		/// <summary>
		/// Parsing ignores case, so "Coleader" and "coleader" give the same role. A name that is
		/// not a role makes Enum.Parse throw.
		/// </summary>
		public static ClanMemberRole Create(string role)
		{
			return string.IsNullOrEmpty(role) ?
                new ClanMemberRole(Role.None) :
                new ClanMemberRole((Role)Enum.Parse(typeof(Role), role, true));
		}

		public bool IsLeader
		{
			get { return _role == Role.Leader; }
		}

	    /// <summary>
	    /// True only when this role strictly outranks the other. Officer (2) is upwards of Soldier
	    /// (4), equal roles give false, and every real role is upwards of None (100).
	    /// </summary>
	    public bool IsUpwards(ClanMemberRole role)
	    {
	        return ((int) _role) < ((int) role._role);
	    }

	    public bool CanEdit()
        {
            return _role == Role.Leader || _role == Role.Coleader;
        }

        public bool CanEditCarrierItems()
        {
            return _role == Role.Leader || _role == Role.Officer || _role == Role.Coleader;
        }

        public bool CanMoveCarrierHeroes(bool isOwnHero)
        {
            // && binds tighter than ||, so a Defender qualifies only for its own hero, while
            // Leader, Officer and Coleader qualify for any hero.
            return _role == Role.Leader || _role == Role.Officer || _role == Role.Coleader || _role == Role.Defender && isOwnHero;
        }

        public bool CanRemoveCarrierHeroes(bool isOwnHero)
        {
            // Leader and Coleader may remove any hero. Every other role, Officer included, may
            // remove only its own.
            return _role == Role.Leader || isOwnHero || _role == Role.Coleader;
        }

        public bool CanManageRequests()
        {
            return _role == Role.Leader || _role == Role.Officer || _role == Role.Coleader;
        }

        public bool CanManageWar()
        {
            return _role == Role.Leader || _role == Role.Officer || _role == Role.Coleader;
        }

        public bool CanChangeRoleTo(ClanMemberRole memberRole)
        {
            // The target must rank strictly below this role, so an Officer cannot change a
            // Coleader or another Officer.
            return (_role == Role.Leader || _role == Role.Officer || _role == Role.Coleader) && IsUpwards(memberRole);
        }

        public bool CanChangeSkipWarsState()
        {
            return _role == Role.Leader || _role == Role.Officer || _role == Role.Coleader;
        }

        public bool CanRemove(ClanMemberRole memberRole)
        {
            return (_role == Role.Leader || _role == Role.Officer || _role == Role.Coleader) && IsUpwards(memberRole);
        }

        public bool CanResearchPerks()
        {
            return _role == Role.Leader || _role == Role.Officer || _role == Role.Coleader;
        }

        /// <summary>
        /// A higher rank compares as greater, the reverse of the enum numbers. Leader against
        /// Soldier gives 1, so an ascending sort puts Leader last.
        /// </summary>
        public int CompareTo(ClanMemberRole other)
        {
            if (_role == other._role)
            {
                return 0;
            }
            return ((int)_role) < ((int)other._role) ? 1 : -1;
        }

		public override string ToString()
		{
		    return _role.ToString().ToLower();
		}

        public override bool Equals(object obj)
        {
            return obj is ClanMemberRole && _role == ((ClanMemberRole) obj)._role;
        }

        public static bool operator ==(ClanMemberRole role1, ClanMemberRole role2)
        {
            return role1.Equals(role2);
        }

        public static bool operator !=(ClanMemberRole role1, ClanMemberRole role2)
        {
            return !(role1 == role2);
        }

        public override int GetHashCode()
        {
            return _role.GetHashCode();
        }

        public string Localize()
        {
            // Localizes the lower-case role name and strips anything shaped like a tag, so
            // "<b>Leader</b>" becomes "Leader".
            return Regex.Replace(_role.ToString().ToLower().Localize(), @"(\<(\/?[^>]+)>)", string.Empty);
        }

        public Color Color
	    {
	        get
	        {
	            var color = Color.white;
	            // Reads the shared table filled by InitializeColors and logs an error for a role
	            // that has no entry.
	            if (!_roleColors.TryGetValue(_role, out color))
	            {
	                Tracer.LogError("Undefined color for role: " + _role);
	            }
	            return color;
	        }
	    }
	}
}
