/*
 * Declares shared enums, a callback delegate with no parameters, a collision-handler interface and
 * two serializable min/max structs, spread over the global namespace and the BeautifyEffect,
 * DigitalRuby.ThunderAndLightning, SimpleJSON and TMPro namespaces. Many enums pin explicit
 * integer values, so any stored or cast value depends on those numbers rather than on declaration
 * order.
 */
using System;
using UnityEngine;
using System.Security.Policy;

/// <summary>
/// Each value matches the multiplier in the member's name and Disabled is 0, so casting a member to
/// int gives that number directly.
/// </summary>
public enum AntialiasingValues
{
	Disabled = 0,
	X2 = 2,
	X4 = 4,
	X8 = 8
}
/// <summary>
/// Declaration order differs from the values: Bloom is 1 and Flare is 2, so casts must go by value,
/// not position.
/// </summary>
public enum LensFlareTypes
{
    BloomAndFlare = 0,
    Flare = 2,
    Bloom = 1
}
public delegate void OnEndCallback();
public enum SgtForceType
{
	AddForce,
	AddForceAtPosition,
}
public enum SgtNebulaSource
{
	None,
	Red,
	Green,
	Blue,
	Alpha,
	AverageRgb,
	MinRgb,
	MaxRgb,
}
public enum SgtOutputMode
{
    Linear,
    Logarithmic
}
/// <summary>
/// Values equal Unity's built-in render queue numbers, so a member can be cast to int and used as a
/// material's render queue.
/// </summary>
public enum SgtRenderQueue
{
	Background = 1000,
	Geometry   = 2000,
	AlphaTest  = 2450,
	Transparent= 3000,
	Overlay    = 4000
}
public enum SgtSpacetimeEffect
{
	Pinch, Offset
}
public enum eEndPointsMode
{
	AUTO,
	AUTOCLOSED,
	EXPLICIT
}
public enum eOrientationMode
{
	NODE,
	TANGENT
}
public enum eWrapMode 
{
	ONCE,
	LOOP
}
namespace BeautifyEffect {
	public enum BEAUTIFY_PRESET {
		Disabled=0,
		Soft=10,
		Medium=20,
		Strong=30,
		Exaggerated=40,
		Custom=999
	}
	public enum BEAUTIFY_QUALITY {
		Desktop=0,
		Mobile=1
	}
}

namespace DigitalRuby.ThunderAndLightning
{
	public interface ICollisionHandler
	{
		void HandleCollision(GameObject obj, ParticleCollisionEvent[] collision, int collisionCount);
	}
	public enum LightningBoltQualitySetting
	{
		UseScript,
		LimitToQualitySetting,
	}
	/// <summary>
	/// Serializable so Unity can show and save the pair in the inspector; nothing here requires
	/// Minimum to be at most Maximum.
	/// </summary>
	[Serializable]
	public struct RangeOfFloats
	{
		public float Minimum;
		public float Maximum;
	}
	[Serializable]
	public struct RangeOfIntegers
	{
		public int Minimum;
		public int Maximum;
	}
}
namespace SimpleJSON
{
	/// <summary>
	/// Numbering starts at 1, so the default value 0 of this type matches no member.
	/// </summary>
	public enum JSONNodeType
	{
		Array = 1,
		Object = 2,
		String = 3,
		Number = 4,
		NullValue = 5,
		Boolean = 6,
		None = 7,
	}
	public enum JSONTextMode
	{
		Compact,
		Indent
	}
}
namespace TMPro
{
	public enum Compute_DistanceTransform_EventTypes
	{
		Processing,
		Completed,
	}
}
