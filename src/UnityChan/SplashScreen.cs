/*
 * Holds one method, NextLevel, whose body is empty; ExecuteInEditMode also lets it run in the
 * editor.
 */
using UnityEngine;

namespace UnityChan
{
	// SplashScreen用ImageEffectを適用するカメラにアタッチ(UnityChanLocomotionに付属している)

	[ExecuteInEditMode]
	public class SplashScreen : MonoBehaviour
	{
		void NextLevel ()
		{
		}
	}
}
