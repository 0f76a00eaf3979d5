/*
 * Drives the Animator's integer parameter "idle" on layer 0. Each frame it reads the buttons
 * idle_0 to idle_5, or, while _random is set, lets a coroutine started in Start pick a value every
 * _interval seconds. Update compares the layer's state hash with the one from the last frame and
 * resets "idle" to -1 once the state changes, so a requested value holds only until the next state
 * change. F1 toggles a help box drawn in OnGUI.
 */
using UnityEngine;
using System.Collections;

namespace UnityChan
{

	[RequireComponent(typeof(Animator))]
	public class IdleChanger : MonoBehaviour
	{
		private Animator anim;							// Animatorへの参照
		private AnimatorStateInfo currentState;			// 現在のステート状態を保存する参照
		private AnimatorStateInfo previousState;		// ひとつ前のステート状態を保存する参照
		public bool _random = false;						// ランダム判定
		public float _threshold = 0.5f;					// ランダム判定の閾値
		public float _interval = 10.0f;					// ランダム判定を行う間隔
		public bool showInstWindow = false;				// 操作説明ウィンドウ表示フラグ
		
		// Use this for initialization
		void Start ()
		{
			// 各参照の初期化
			anim = GetComponent<Animator> ();
			currentState = anim.GetCurrentAnimatorStateInfo (0);
			// Starting previousState equal to currentState keeps the first Update from seeing a
			// state change.
			previousState = currentState;
			// 指定時間毎に実行するメソッドの指定
			StartCoroutine (RandomChange ());
		}
		
		// Update is called once per frame
		void Update ()
		{
			// アニメーターのステートを取得
			currentState = anim.GetCurrentAnimatorStateInfo (0);
			// Keys are read only in manual mode; while _random is true the coroutine alone writes
			// "idle".
			if (_random == false) {
				// キー入力でアイドリングモードを移行
				if (Input.GetButtonDown ("idle_0")) {
					anim.SetInteger ("idle", 0);
				} else if (Input.GetButtonDown ("idle_1")) {
					anim.SetInteger ("idle", 1);
				} else if (Input.GetButtonDown ("idle_2")) {
					anim.SetInteger ("idle", 2);
				} else if (Input.GetButtonDown ("idle_3")) {
					anim.SetInteger ("idle", 3);
				} else if (Input.GetButtonDown ("idle_4")) {
					anim.SetInteger ("idle", 4);
				}

				// 遷移中でない場合、キー入力でSpecial_Idle_Mobileを実行
				if (!anim.IsInTransition (0)) {
					if (Input.GetButtonDown ("idle_5")) {
						anim.SetInteger ("idle", 5);
					}
				} else {
					// Pressing idle_5 during a transition writes -1 instead of 5.
					if (Input.GetButtonDown ("idle_5")) {
						anim.SetInteger ("idle", -1);
					}
				}
			}

			// インターフェイス用のステート制御
			if ((currentState.nameHash != previousState.nameHash) && anim.GetInteger ("idle") != -1) {
				// This runs after the key checks in the same frame, so a key pressed on the frame
				// of a state change is cleared right away.
				anim.SetInteger ("idle", -1);
			}

			// 操作説明ウィンドウを表示するか
			if (Input.GetKeyDown (KeyCode.F1)) {
				showInstWindow = !showInstWindow;
			}

			// This must come after the comparison above; stored earlier, the hashes would always
			// match.
			previousState = currentState;

		}
		
		// 操作説明ウィンドウ表示
		void OnGUI ()
		{
			if (showInstWindow) {
				GUI.Box (new Rect (50, 100, 510, 170), "");
				GUI.Label (new Rect (60, 105, 300, 30), "Keyboard&Mouse interface");
				GUI.Label (new Rect (60, 125, 180, 30), "key [0,1,2,3]：Change UnityChan's Idle Pattern");
				GUI.Label (new Rect (60, 145, 180, 30), "key [4]：Change Idle Pattern as State Machine");
				GUI.Label (new Rect (60, 165, 180, 30), "Mouse wheel：Change displayed model");
				GUI.Label (new Rect (60, 185, 200, 30), "Mouse wheel press：LookAt ON/OFF");
				GUI.Label (new Rect (80, 205, 440, 30), "When LookAt is ON, you can change the target object to use the Mouse wheel");
				GUI.Label (new Rect (60, 225, 60, 20), "[F1 key]：Display / Hide this window");
			}			
		}
		
		// ランダムにアイドリングモードを変更するメソッド
		IEnumerator RandomChange ()
		{
			// The loop never ends. It checks _random before the wait, so turning random off during
			// the wait still applies one more change.
			while (true) {
				if (_random == true) {
					// 指定間隔毎に実行
					yield return new WaitForSeconds (_interval);
					float rnd = Random.Range (0.0f, 1.0f);
					// ランダム値と閾値により、アイドルモード移行を判定
					if (rnd <= _threshold) {
						// The integer Range excludes its maximum, so idx is 0 to 3 and never 4.
						int idx = Random.Range (0, 4);
						anim.SetInteger ("idle", idx);	
					} else {
						// When the draw picks pattern 5 during a transition, nothing is set this
						// round.
						if (!anim.IsInTransition (0))
							anim.SetInteger ("idle", 5);
					}
				} else {
					yield return null;
				}
			}
		}
	}
}
