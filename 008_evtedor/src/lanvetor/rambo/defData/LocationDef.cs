/*
 * Builds a location description from a dynamic object. String identifiers are copied as they are,
 * and the battle and build contours become Vector arrays. The deploy data becomes a jagged array
 * of Vector groups. Each point is handed unconverted to the Vector constructor, and every array is
 * filled from its last index down to 0 so that the source order is kept.
 */
namespace lanvetor.rambo.defData;
using System;

public partial class LocationDef {
	protected string _ambientPrefabId;
	protected global::lanvetor.rambo.vector.Vector[] _battleContour;
	protected global::lanvetor.rambo.vector.Vector[] _buildContour;
	protected global::lanvetor.rambo.vector.Vector[][] _deploy;
	protected string _deployType;
	protected string _prefabId;
	protected string _terrainType;
	public LocationDef(object value) {
		this._ambientPrefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "ambientPrefabId", 1361110967, true));
		 // A contour element can be any shape the Vector constructor accepts; this code passes it
		 // along without checking it. The cast of the field throws InvalidCastException if the
		 // field is not a Haxe Array.
		 global::haxe.root.Array battlePoints = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "battleContour", 424616834, true)));
		 int battlePointCount = battlePoints.length;
		 global::lanvetor.rambo.vector.Vector[] battleContour = new global::lanvetor.rambo.vector.Vector[battlePointCount];
		while ((battlePointCount-- > 0)) {
			battleContour[battlePointCount] = new global::lanvetor.rambo.vector.Vector(battlePoints.__get(battlePointCount));
		}
		this._battleContour = battleContour;
		 // The build contour is parsed on its own, separately from the battle contour. An empty
		 // source array gives an empty Vector[] rather than null.
		 global::haxe.root.Array buildPoints = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "buildContour", 735533132, true)));
		 int buildPointCount = buildPoints.length;
		 global::lanvetor.rambo.vector.Vector[] buildContour = new global::lanvetor.rambo.vector.Vector[buildPointCount];
		while ((buildPointCount-- > 0)) {
			buildContour[buildPointCount] = new global::lanvetor.rambo.vector.Vector(buildPoints.__get(buildPointCount));
		}
		this._buildContour = buildContour;
		 // The outer array has one slot per deploy group. Each group gets its own Vector[], so the
		 // groups may differ in length: source [[a,b],[c]] gives deploy[0].Length 2 and
		 // deploy[1].Length 1.
		 global::haxe.root.Array deployGroups = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "deploy", 1837295143, true)));
		 int deployGroupCount = deployGroups.length;
		 global::lanvetor.rambo.vector.Vector[][] deploy = new global::lanvetor.rambo.vector.Vector[deployGroupCount][];
		while ((deployGroupCount-- > 0)) {
			 // Each group element must itself be a Haxe Array, or this cast throws
			 // InvalidCastException.
			 global::haxe.root.Array deployPoints = ((global::haxe.root.Array)(deployGroups.__get(deployGroupCount)));
			 int deployPointCount = deployPoints.length;
			 global::lanvetor.rambo.vector.Vector[] deployGroup = new global::lanvetor.rambo.vector.Vector[deployPointCount];
			while ((deployPointCount-- > 0)) {
				deployGroup[deployPointCount] = new global::lanvetor.rambo.vector.Vector(deployPoints.__get(deployPointCount));
			}
			// A group is stored in its slot only after all of its points have been built.
			deploy[deployGroupCount] = deployGroup;
		}
		this._deploy = deploy;
		this._deployType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "deployType", 745579649, true));
		this._prefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
		this._terrainType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "terrainType", 1966229775, true));
	}
	protected string _get_ambientPrefabId() {
		return this._ambientPrefabId;
	}
	protected global::lanvetor.rambo.vector.Vector[] _get_battleContour() {
		return this._battleContour;
	}
	protected global::lanvetor.rambo.vector.Vector[] _get_buildContour() {
		return this._buildContour;
	}
	protected global::lanvetor.rambo.vector.Vector[][] _get_deploy() {
		return this._deploy;
	}
	protected string _get_deployType() {
		return this._deployType;
	}
	protected string _get_prefabId() {
		return this._prefabId;
	}
	protected string _get_terrainType() {
		return this._terrainType;
	}
	public string ambientPrefabId {
		get {
			return this._get_ambientPrefabId();
		}
	}
	/// <summary>
	/// The property returns the stored array itself. Changes made to its elements through this
	/// reference are visible to every holder of this LocationDef.
	/// </summary>
	public global::lanvetor.rambo.vector.Vector[] battleContour {
		get {
			return this._get_battleContour();
		}
	}
	public global::lanvetor.rambo.vector.Vector[] buildContour {
		get {
			return this._get_buildContour();
		}
	}
	public global::lanvetor.rambo.vector.Vector[][] deploy {
		get {
			return this._get_deploy();
		}
	}
	public string deployType {
		get {
			return this._get_deployType();
		}
	}
	public string prefabId {
		get {
			return this._get_prefabId();
		}
	}
	public string terrainType {
		get {
			return this._get_terrainType();
		}
	}
}
