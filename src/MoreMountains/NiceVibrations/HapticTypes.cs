using UnityEngine;

namespace MoreMountains.NiceVibrations
{
	/// <summary>
	/// A list of haptic feedback types, mapped onto the various Taptic feedback levels, or haptic level on Android
	/// </summary>
	public enum HapticTypes
	{
		/// <summary>
		/// A first type of feedback that maps to iOS Taptic Engine's Selection, or VibrateHaptic (level 20) on Android
		/// </summary>
		Selection=0,
		/// <summary>
		/// A second type of feedback that maps to iOS Taptic Engine's Success, or VibrateHaptic (level 40) on Android
		/// </summary>
		Success=1,
		/// <summary>
		/// A third type of feedback that maps to iOS Taptic Engine's Warning, or VibrateHaptic (level 80) on Android
		/// </summary>
		Warning=2,
		/// <summary>
		/// A fourth type of feedback that maps to iOS Taptic Engine's Failure, or VibrateHaptic (level 150) on Android
		/// </summary>
		Failure=3,
		/// <summary>
		/// A fifth type of feedback that maps to iOS Taptic Engine's UIImpactFeedbackGeneratorStyleLight, or KeyPressInvalid on Android
		/// </summary>
		LightImpact=4,
		/// <summary>
		/// A sixth type of feedback that maps to iOS Taptic Engine's UIImpactFeedbackGeneratorStyleMedium, or KeyPressNormal on Android
		/// </summary>
		MediumImpact=5,
		/// <summary>
		/// A seventh type of feedback that maps to iOS Taptic Engine's UIImpactFeedbackGeneratorStyleHeavy, or LongPress on Android
		/// </summary>
		HeavyImpact=6,
	}
}
