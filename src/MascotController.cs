/*
 * Drives a mascot in a transparent, always-on-top window through a per-frame switch on
 * mascotState. State changes assign mascotState and sometimes call the matching Enter method
 * directly. While standing, raycasts from the cursor decide whether the window passes clicks
 * through, and a click on the mascot moves it to StandingClicked. While pinched, CheckEdge
 * compares the last frame's cursor point with the screen edges to choose rotations or the
 * PickedOut animation.
 */
using DG.Tweening;
using Kirurobo;
using UnityEngine;
using Windows;

public class MascotController : MonoBehaviour
{
	[SerializeField] private Animator animator;

	private MascotState mascotState;

	private Sequence seq;

	private POINT prePoint;
	private bool isPicked = false;

	[SerializeField] private LayerMask mascotLayerMask;
	[SerializeField] private LayerMask edgeLayerMask;

	private HidePlaceState hidePlaceState;
	private Collider hideCollider;

	#region State

	private void Start()
	{
		var windowController = UniWindowController.current;
		windowController.isTopmost = true;
		windowController.isTransparent = true;
		windowController.isClickThrough = true;

		// The state is set directly, so StandEnter's animation and click-through setup do not run
		// here.
		mascotState = MascotState.Standing;
	}

	private void Update()
	{
		// No state logic runs while animator layer 0 is blending between states.
		if (IsAnimatorTransition)
		{
			return;
		}

		switch (mascotState)
		{
			case MascotState.Appearance: AppearanceUpdate();
				break;
			case MascotState.Standing: StandUpdate();
				break;
			case MascotState.Pinched: PinchedUpdate();
				break;
			case MascotState.StandingClicked: StandClickUpdate();
				break;
		}
	}

	private void AppearanceEnter()
	{
		animator.Play("Apperance");
	}

	private void AppearanceUpdate()
	{
	}

	private void StandEnter()
	{
		var windowController = UniWindowController.current;
		windowController.isClickThrough = true;

		animator.Play("Standing");
	}

	private void StandUpdate()
	{
		hidePlaceState = HidePlaceState.OnDifPlace;

		// 透過処理
		var mPos = Input.mousePosition;
		var hits = new RaycastHit[1];
		var ray = Camera.main.ScreenPointToRay(mPos);
		// Only the first hit within 5 units is stored, and hitCount only tells whether the mascot
		// is under the cursor.
		var hitCount = Physics.RaycastNonAlloc(ray, hits, 5f, mascotLayerMask);

		var windowController = UniWindowController.current;
		if (hitCount > 0)
		{
			hidePlaceState = HidePlaceState.OnMascot;
			windowController.isClickThrough = false;
		}
		else
		{
			windowController.isClickThrough = true;
		}

		// マスコットレイヤーの端
		// ヤバい処理方法で二度手間喰ってる
		hitCount = Physics.RaycastNonAlloc(ray, hits, 5f, edgeLayerMask);
		// A hit on the edge layer also blocks click-through, but a miss here keeps whatever the
		// first cast set.
		if (hitCount > 0)
		{
			hidePlaceState = HidePlaceState.OnMascot;
			windowController.isClickThrough = false;
		}

		// クリック処理
		if (hidePlaceState == HidePlaceState.OnMascot)
		{
			if (Input.GetMouseButtonDown(0))
			{
				mascotState = MascotState.StandingClicked;
				// StandClickedEnter turns click-through back on and restarts Standing from
				// normalized time 0.
				StandClickedEnter();
			}
		}
	}

	private void PinchedEnter()
	{
		animator.Play("Pinched");
	}

	private void PinchedUpdate()
	{
		// マウス掴んでないとき
		if (Input.GetMouseButton(0) == false)
		{
			// Releasing the button returns to Standing without calling StandEnter.
			mascotState = MascotState.Standing;
			return;
		}

		CheckEdge();
	}

	private void CheckEdge()
	{
		var cursorPoint = new POINT { x = (int)Input.mousePosition.x, y = (int)Input.mousePosition.y };

		// Input.mousePosition has its origin at the bottom-left, so y 0 is the bottom edge.
		var isBottomEdge = prePoint.y == 0;
		if (isBottomEdge)
		{
			if (IsPointsSame(prePoint, cursorPoint) == false)
			{
				isPicked = true;
				animator.Play("PickedOut");
			}
			else
			{
				if (isPicked == false)
				{
					transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				}
				else
				{
					transform.rotation = Quaternion.Euler(0f, 0f, 0f);
				}
			}
		}

		// The right and top edges sit 5 pixels in from the display size, for example 1915 on a
		// 1920-wide display. Every edge test uses exact equality with the last frame's point.
		var screenX = Screen.currentResolution.width - 5f;
		var screenY = Screen.currentResolution.height - 5f;

		// 左端
		if (prePoint.x == 5f)
		{
			if (IsPointsSame(prePoint, cursorPoint) == false)
			{
				isPicked = true;
				animator.Play("PickedOut");
			}
			else
			{
				if (isPicked == false)
				{
					transform.rotation = Quaternion.Euler(0f, 90f, 0f);
				}
				else
				{
					transform.rotation = Quaternion.Euler(0f, -90, 0f);
				}
			}
		}

		// 右端
		if (prePoint.x == screenX)
		{
			if (IsPointsSame(prePoint, cursorPoint) == false)
			{
				isPicked = true;
				animator.Play("PickedOut");
			}
			else
			{
				if (isPicked == false)
				{
					transform.rotation = Quaternion.Euler(0f, -90f, 0f);
				}
				else
				{
					transform.rotation = Quaternion.Euler(0f, 90, 0f);
				}
			}
		}

		// 上端
		if (prePoint.y == screenY)
		{
			if (IsPointsSame(prePoint, cursorPoint) == false)
			{
				isPicked = true;
				animator.Play("PickedOut");
			}
		}

		// This is stored last so that each edge test above compares against the previous frame's
		// cursor.
		prePoint = cursorPoint;
	}

	private bool IsPointsSame(POINT a, POINT b)
	{
		return (a.x == b.x && a.y == b.y);
	}

	private void StandClickedEnter()
	{
		var windowController = UniWindowController.current;
		windowController.isClickThrough = true;

		animator.Play("Standing", -1, 0);
	}

	private void StandClickUpdate()
	{
	}

	#endregion

	private bool IsAnimatorTransition =>
		animator.IsInTransition(0);
}
