/*
 * Each frame, releasing W toggles isWindActive. While it is active, every SpringBone found in
 * Start gets its dragForce from the Animator's "f_wind" float; otherwise every dragForce is 0.
 * OnGUI shows that float.
 */
using UnityEngine;


namespace UnityChan
{
	/// <summary>
	/// アニメーションの途中でランダムでWindのオン・オフを切り替えるスクリプト
	/// AnimationControllerがこのコンポーネントの有るGameObjectに有る事を前提に動く
	/// </summary>
	public class RandomWind : MonoBehaviour
	{
		/// <summary>
		/// Collected once in Start, so SpringBones added later are never updated.
		/// </summary>
		private SpringBone[] springBones;
		public bool isWindActive;

		// Use this for initialization
		void Start ()
		{
			// UnityChanの場合、子供がSpringBone
			springBones = GetComponentsInChildren<SpringBone> ();
			isWindActive = false;
		}
	
		// Update is called once per frame
		void Update ()
		{
			int i;

			if (Input.GetKeyUp ("w"))
				isWindActive = !isWindActive;
			if (isWindActive) {

				// リストからSpringBoneを->速度と乱数を加味して適当に更新
				for (i = 0; i < springBones.Length; i++) {
					// 調整のしやすさのため
					springBones [i].dragForce = GetComponent<Animator> ().GetFloat ("f_wind");	
				}
			} else {
				for (i = 0; i < springBones.Length; i++) {
					springBones [i].dragForce = 0;	
				}
			}
		
		}
		
		void OnGUI ()
		{
			GUI.Box (new Rect (820, 25, 150, 60), "Indicator");
			GUI.Box (new Rect (820, 45, 150, 25), GetComponent<Animator> ().GetFloat ("f_wind").ToString ());
		}
	}
}
