/*
 * Routes screen touches to game objects each time its owner calls InputUpdate, after Init has
 * cached the manager and its cameras. If the first touch lands on a collider in the UI layer,
 * nothing else runs. Otherwise each touch becomes a world point for the background pass and, when
 * active, the front pass. It is hit-tested against that pass's layer mask, and its phase goes to
 * ButtonDown, ButtonMove or ButtonUp on the hit object's IObjEvent. Misses and off-mask hits end
 * any drag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// インプットによるイベント管理
/// </summary>
public class InputEventTrigger : MonoBehaviour
{
	public enum TapEffectActive
	{
		OFF = 0, ON = 1,
	}

	public enum TapEffectTiming
	{
		Down = 0, Release = 1,
	}

	/// <summary>
	/// Last converted world point of a touch, readable from anywhere; it keeps its old value while
	/// no touch is down.
	/// </summary>
	public static Vector3 BgTapPoint { get; private set; }

	public static Vector3 UpTapPoint { get; private set; }

	public static Vector3 UITapPoint { get; private set; }

	/// <summary>
	/// 背景にある「タッチしたらイベントが発生するオブジェクト」
	/// </summary>
	[SerializeField]
	private LayerMask bgobjlayers;

	/// <summary>
	/// 手前にある「タッチしたらイベントが発生するオブジェクト」
	/// </summary>
	[SerializeField]
	private LayerMask upobjlayers;

	/// <summary>
	/// タップエフェクトの有無
	/// </summary>
	[SerializeField]
	private TapEffectActive tapeffectactive;

	/// <summary>
	/// タップエフェクト演出のタイミング
	/// </summary>
	[SerializeField]
	private TapEffectTiming tapeffecttiming;

	/// <summary>
	/// タップエフェクト
	/// </summary>
	[SerializeField]
	private GameObject tapprefab;

	/// <summary>
	/// メインでゲーム管理しているクラス
	/// </summary>
	private BaseGameManager manager;

	/// <summary>
	/// ドラッグ中に触れているオブジェクト
	/// </summary>
	private EscapeSystem.IObjEvent pre_dragevent;

	// カメラ : 背景用
	private BgCamera bgcamera;
	// カメラ : 前景用
	private UpCamera upcamera;
	// カメラ : UI用
	private Camera ui_camera;

	private bool istapdown;

	private bool istapup;

	/// <summary>
	/// Set by ButtonMove and cleared by ButtonMoved, so a drag ends only once even though every
	/// miss calls ButtonMoved.
	/// </summary>
	private bool isdrag;	// ドラッグチェック用

	/// <summary>
	/// ゲームで使用するカメラのセットアップ
	/// </summary>
	public void Init(BaseGameManager _manager)
	{
		manager = _manager;
		istapdown = false;
		istapup = false;
		bgcamera = manager.GetCameraCon.GetBgCamera;
		upcamera = manager.GetCameraCon.GetUpCamera;
		ui_camera = manager.GetUIManager.GetUICamera.cachedCamera;

		// The pool is set up only when effects are on, adding an ObjectPool component first if
		// this object has none.
		if (tapeffectactive == TapEffectActive.ON)
		{
			if (gameObject.GetComponent<ObjectPool>() == null)
			{
				gameObject.AddComponent<ObjectPool>();
			}
			ObjectPool.PoolCheck();	// タップエフェクトのプール作成
		}
	}

	/// <summary>
	/// インプットの更新
	/// </summary>
	public void InputUpdate()
	{
		UpdateButton();
	}

	/// <summary>
	/// タップエフェクトの生成
	/// </summary>
	/// <param name="timing">Timing.</param>
	/// <param name="tappoint">Tappoint.</param>
	public void TapEffect(TapEffectTiming timing, Vector3 tappoint)
	{
		if (tapeffectactive == TapEffectActive.ON)
		{
			if (tapeffecttiming == timing)
			{
				if (tapprefab != null)
				{
					Transform tap = ObjectPool.GetGameObject(tapprefab).transform;
					// Only x and y come from the tap; z is kept from the pooled object.
					tappoint.z = tap.position.z;	// 呼び出しサイドでZを合わせる
					tap.position = tappoint;
				}
			}
		}
	}

	public bool IsUIObject()
	{
		int count = Input.touches.Length;
		if (count == 0)
		{
			return false;
		}

		// The loop breaks on its first pass, so only touch 0 decides: if finger 0 is on the UI,
		// every touch is ignored this frame.
		for (int i = 0; i < count; ++i)
		{
			Touch touch = Input.GetTouch(i);
			UITapPoint = ui_camera.ScreenToWorldPoint(touch.position);
			break;
		}

		Collider2D coll2d = Physics2D.OverlapPoint(UITapPoint);
		// True only when a collider lies under the point and its layer is named UI.
		return coll2d != null && LayerMask.LayerToName(coll2d.gameObject.layer) == "UI";
	}

	private void UpdateButton()
	{
		if (IsUIObject())
		{
			return;
		}
		DeviceTapBg();
		DeviceTapUp();
	}

	/// <summary>
	/// 画面で実際にタッチしている場合（背景用）
	/// </summary>
	private void DeviceTapBg()
	{
		if (manager.GetBgObj.IsColl)
		{
			return;
		}

		int count = Input.touches.Length;
		if (Input.touches.Length == 0)
		{
			return;
		}

		for (int i = 0; i < count; i++)
		{
			Touch touch = Input.GetTouch(i);

			BgTapPoint = bgcamera.ScreenToWorldPoint(touch.position);
			DeviceTap2D(BgTapPoint, touch, bgobjlayers);
		}
	}

	/// <summary>
	/// 画面で実際にタッチしている場合（前景用）
	/// </summary>
	private void DeviceTapUp()
	{
		// The front pass needs the front camera active and GetUpScreen.IsColl false. It runs after
		// the background pass, so one touch can reach an object in each.
		if (!upcamera.IsActive || manager.GetUpScreen.IsColl)
		{
			return;
		}

		int count = Input.touches.Length;
		if (Input.touches.Length == 0)
		{
			return;
		}

		for (int i = 0; i < count; i++)
		{
			Touch touch = Input.GetTouch(i);

			UpTapPoint = upcamera.ScreenToWorldPoint(touch.position);
			// A 3D front camera casts a ray from the screen position instead of testing a 2D
			// point.
			if (upcamera.cameratype == UpCamera.CameraType.Camera3D)
			{
				DeviceTap3D(touch);
			}
			else
			{
				DeviceTap2D(UpTapPoint, touch, upobjlayers);
			}
		}
	}

	/// <summary>
	/// 画面でマウスクリックしている場合
	/// </summary>
	private void MouseTap2D(Vector2 point, LayerMask hitedlayer)
	{
		Collider2D coll2d = Physics2D.OverlapPoint(point);
		if (coll2d != null)
		{
			RaycastHit2D raycast2d = Physics2D.Raycast(point, -Vector2.up);
			GameObject obj = raycast2d.collider.gameObject;
			int flag = 1 << obj.layer;
			if (hitedlayer.value.HasFlag(flag))
			{
				if (Input.GetMouseButtonDown(0))
				{
					ButtonDown(raycast2d.transform, point);
				}
				else if (Input.GetMouseButton(0))
				{
					ButtonMove(raycast2d.transform);
				}
				else if (Input.GetMouseButtonUp(0))
				{
					ButtonUp(raycast2d.transform, point);
				}
			}
			else
			{
				ButtonMoved();
			}
		}
		else
		{
			ButtonMoved();
		}
	}

	/// <summary>
	/// 画面でマウスクリックしている場合
	/// </summary>
	/// <param name="point">Point.</param>
	private void MouseTap3D(Vector3 point)
	{
		RaycastHit hit;
		Ray ray = upcamera.ScreenPointToRay(point);
		bool isray = Physics.Raycast(ray, out hit);
		if (isray)
		{
			GameObject obj = hit.transform.gameObject;
			int flag = 1 << obj.layer;
			if (upobjlayers.value.HasFlag(flag))
			{
				if (Input.GetMouseButtonDown(0))
				{
					ButtonDown(hit.transform, point);
				}
				else if (Input.GetMouseButton(0))
				{
					ButtonMove(hit.transform);
				}
				else if (Input.GetMouseButtonUp(0))
				{
					ButtonUp(hit.transform, point);
				}
			}
			else
			{
				ButtonMoved();
			}
		}
		else
		{
			ButtonMoved();
		}
	}

	/// <summary>
	/// 画面で実際にタッチしている場合
	/// </summary>
	/// <param name="touch">Touch.</param>
	private void DeviceTap2D(Vector3 point, Touch touch, LayerMask hitedlayer)
	{
		// OverlapPoint tells whether anything is under the point; the downward raycast from the
		// same point then supplies the hit object and transform.
		Collider2D coll2d = Physics2D.OverlapPoint(point);
		if (coll2d != null)
		{
			RaycastHit2D raycast2d = Physics2D.Raycast(point, -Vector2.up);
			GameObject obj = raycast2d.collider.gameObject;
			// Turns the layer index into its mask bit to test against hitedlayer; for example,
			// layer 8 gives 256.
			int flag = 1 << obj.layer;
			if (hitedlayer.value.HasFlag(flag))
			{
				// Only Began, Moved and Ended act; a Stationary or Canceled touch on a matching
				// object sends nothing and does not end a drag.
				if (touch.phase == TouchPhase.Began)
				{
					ButtonDown(raycast2d.transform, point);
				}
				else if (touch.phase == TouchPhase.Moved)
				{
					ButtonMove(raycast2d.transform);
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					ButtonUp(raycast2d.transform, point);
				}
			}
			else
			{
				ButtonMoved();
			}
		}
		else
		{
			ButtonMoved();
		}
	}

	/// <summary>
	/// 画面で実際にタッチしている場合
	/// </summary>
	private void DeviceTap3D(Touch touch)
	{
		RaycastHit hit;
		Ray ray = upcamera.ScreenPointToRay(touch.position);
		bool isray = Physics.Raycast(ray, out hit);
		if (isray)
		{
			GameObject obj = hit.transform.gameObject;
			int flag = 1 << obj.layer;
			if (upobjlayers.value.HasFlag(flag))
			{
				if (touch.phase == TouchPhase.Began)
				{
					ButtonDown(hit.transform, touch.position);
				}
				else if (touch.phase == TouchPhase.Moved)
				{
					ButtonMove(hit.transform);
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					ButtonUp(hit.transform, touch.position);
				}
			}
			else
			{
				ButtonMoved();
			}
		}
		else
		{
			ButtonMoved();
		}
	}

	private void ButtonDown(Transform other, Vector3 touchpos)
	{
		// 処理の結果が変わるためフラグ管理
		if (istapdown)
		{
			return;
		}
		// The effect is spawned for every accepted press, even when the object has no IObjEvent.
		TapEffect(TapEffectTiming.Down, touchpos);
		EscapeSystem.IObjEvent _event = other.gameObject.GetComponent<EscapeSystem.IObjEvent>();
		if (_event != null)
		{
			if (_event.IsButtonDown)
			{
				if (_event.type == EscapeSystem.IObjEvent.ObjType.MATERIAL)
				{
					istapdown = true;
				}
				_event.ButtonDown();
			}
		}
		if (istapdown)
		{
			StartCoroutine(IDownDetection());
		}
	}

	private IEnumerator IDownDetection()
	{
		yield return null;
		istapdown = false;
	}

	private void ButtonUp(Transform other, Vector3 touchpos)
	{
		// 処理の結果が変わるためフラグ管理
		if (istapup)
		{
			return;
		}
		TapEffect(TapEffectTiming.Release, touchpos);
		EscapeSystem.IObjEvent _event = other.gameObject.GetComponent<EscapeSystem.IObjEvent>();
		if (_event != null)
		{
			if (_event.IsButtonUp)
			{
				if (_event.type == EscapeSystem.IObjEvent.ObjType.MATERIAL)
				{
					istapup = true;
				}
				_event.ButtonUp();
			}
		}
		if (istapup)
		{
			StartCoroutine(IUpDetection());
		}
	}

	private IEnumerator IUpDetection()
	{
		yield return null;
		istapup = false;
	}

	private void ButtonMove(Transform other)
	{
		EscapeSystem.IObjEvent _event = other.gameObject.GetComponent<EscapeSystem.IObjEvent>();
		if (_event != null)
		{
			// When the drag slides onto a different IObjEvent, the old one gets ButtonMoved before
			// the new one becomes current.
			if (pre_dragevent == null)
			{
				pre_dragevent = _event;
			}
			else if (pre_dragevent != _event)
			{
				pre_dragevent.ButtonMoved();
				pre_dragevent = _event;
			}
			isdrag = true;	// ドラッグ中のオブジェクトがドラッグから外れるとイベントが終了しないためチェック用追加
			_event.ButtonMove();
		}
	}

	/// <summary>
	/// ドラッグ終了チェック
	/// </summary>
	private void ButtonMoved()
	{
		// Ends the drag on the last tracked object and forgets it; with no drag in progress the
		// call does nothing.
		if (isdrag)
		{
			if (pre_dragevent != null)
			{
				isdrag = false;
				pre_dragevent.ButtonMoved();
				pre_dragevent = null;
			}
		}
	}
}
