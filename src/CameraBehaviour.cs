/*
 * Drives a Unity camera rig that trails a target transform and reacts to UI messages: Reaction
 * stores stick axes, page, zoom and mode requests, and Update eases the rig toward a point offset
 * from the target by those axes. ChangeMode and the SetPage branch both set the rig yaw, the pivot
 * tilt (the camera's parent) and the stored eulerAngles, which Update reads back. SetZoom runs at
 * most one zoom coroutine at a time, picking orthographic size or perspective dolly from the
 * projection in force when it is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyreLor
{
    public enum CameraMode
    {
        Perspective,
        Ortographic90,
        Ortographic45
    }

    public class TopDownCamera : CameraBehaviour
    {
        [SerializeField] private float speed = 10;
        [SerializeField] private float rotationSpeed = 50;
        [SerializeField] private float offset = 2.5f;

        [SerializeField] private Clamper zoomConstraints = new Clamper(-30, -18, -18);
        [SerializeField] private Clamper zoomOrtographic = new Clamper(10, 10, 30);

        [SerializeField] private CameraMode defaultMode = CameraMode.Ortographic45;

        [SerializeField] private LayerMask mainCullingMask = -1;
        [SerializeField] private LayerMask shopCullingMask = -1;

		[SerializeField] private float shopZoom = -0.34f;
		[SerializeField] private float shopY = -1.3f;

        [SerializeField] private Transform target;

        /// <summary>
        /// Yaw offsets in degrees; on Base or Main one is added to the mode's base yaw, e.g. 135 +
        /// (-90) gives 45.
        /// </summary>
        float[] randomY = new float[] { 90, -90, 180, 0 };

        /// <summary>
        /// Serialized, but Start replaces it with the upper half of the screen, since touch
        /// positions count y up from the bottom edge.
        /// </summary>
        [SerializeField] private Rect rectInput;
        Vector2 axisLeft, axisRight;
        Vector3 axisDelta, point, additional;

        Page page = Page.Base;
        CameraMode mode;
        Coroutine coroutine;
        /// <summary>
        /// Starts at -1 so the first Zoom message on either side of 0.5 raises ZoomPercent; Start's
        /// SetZoom(0) leaves it unchanged.
        /// </summary>
        float zoom = -1;
        Vector3 eulerAngles;

        void SwitchMode()
        {
            // Cycles Perspective, then Ortographic90, then Ortographic45, then back to
            // Perspective.
            ChangeMode(mode == CameraMode.Perspective ? CameraMode.Ortographic90 : mode == CameraMode.Ortographic90 ? CameraMode.Ortographic45 : CameraMode.Perspective);
        }

        void ChangeMode(CameraMode mode)
        {
            Camera.orthographic = mode != CameraMode.Perspective;

            if (Camera.orthographic)
            {
                eulerAngles = new Vector3(0, mode == CameraMode.Ortographic45 ? 135 : 0, 0);
                transform.eulerAngles = eulerAngles;

                // An orthographic projection accepts a negative near plane, so geometry between
                // the camera and the pivot still draws.
                Camera.nearClipPlane = -100;
                Camera.transform.parent.localEulerAngles = new Vector3(45, 0, 0);
            }
            else
            {
                Camera.nearClipPlane = 0.01f;
                eulerAngles = new Vector3(0, 0, 0);
                transform.eulerAngles = eulerAngles;
                Camera.transform.parent.localEulerAngles = new Vector3(50, 0, 0);
            }

            this.mode = mode;
		}

        public override void SetTarget(Transform target)
        {
            base.SetTarget(target);
            this.target = target;
        }

        protected override Ray GetRay()
        {
            return Camera.ScreenPointToRay(Input.mousePosition);
        }

        bool inShop;

        protected override void Start()
        {
            base.Start();

            instance = this;

            if (transform == null)
            {
                Debug.LogError("SET transform!!!", this);
                return;
            }

            var gameManager = StaticType.GameManager.Instance<IGameManager>();
            if (gameManager != null) SetTarget(gameManager.CurrentTransform);
            StaticType.UI.AddSubscriber(this);

			// SetZoom runs before ChangeMode, so this first animation takes its branch from the
			// projection the camera had before defaultMode is applied.
			SetZoom(0);
			ChangeMode(defaultMode);

			rectInput = new Rect(0, Screen.height * 0.5f, Screen.width, Screen.height * 0.5f);
		}

		private void OnDestroy()
		{
			StaticType.Input.RemoveSubscriber(this);
			StaticType.UI.RemoveSubscriber(this);
		}

		float axisX, axisY;

		private void Update()
        {
            if (transform == null) return;
            if (target == null) return;

            // In the shop the rig does not follow the target; a touch in rectInput only spins it,
            // and both paths return before the follow code.
            if (inShop)
            {
                if (Input.touchCount > 0)
                {
                    var t = Input.GetTouch(0);
                    if (rectInput.Contains(t.position))
                    {
                        // A 20 pixel drag in a 0.016 s frame at rotationSpeed 50 turns the rig by
                        // 16 degrees.
                        eulerAngles.y += t.deltaPosition.x * Time.deltaTime * rotationSpeed;
                        transform.eulerAngles = eulerAngles;
                        return;
                    }
                }
                return;
            }

			// Normalizing makes any nonzero left stick reach full length, e.g. (1,1) becomes
			// (0.707,0.707); the right stick is added as is, so both together can exceed length 1.
			axisLeft.Normalize();
			axisDelta.Set(axisLeft.x + axisRight.x, 0, axisLeft.y + axisRight.y);

			// Rotating by the rig yaw makes stick input relative to the camera's facing; with
			// offset 2.5 the point sits up to 2.5 units from the target per unit of input.
			additional = Quaternion.Euler(0, eulerAngles.y, 0) * axisDelta;
			point = target.position + additional * offset;
			// t is Time.deltaTime * speed, about 0.16 at 60 fps, so the rig covers a share of the
			// remaining gap each frame rather than snapping.
			transform.position = Vector3.Slerp(transform.position, point, Time.deltaTime * speed);
		}

		private void OnDrawGizmos()
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawSphere(point, 0.5f);
		}

		public override void Reaction(Message type, params object[] parameters)
        {
            switch (type)
            {
                case Message.Choose:
                    SetTarget(parameters.Get<Transform>());
                    break;
                case Message.Axis:
                    // TryGetValue writes 0 when a key is absent, so keys 0 and 1 (left stick) and
                    // 2 and 3 (right stick) default to no input.
                    parameters.Get<Dictionary<int, float>>().TryGetValue(0, out axisX);
					parameters.Get<Dictionary<int, float>>().TryGetValue(1, out axisY);
					// On the Battle page an all-zero left stick is ignored, so the last nonzero
					// direction keeps moving the rig; elsewhere zeros stop it.
					if (axisX != 0 || axisY != 0 || page != Page.Battle)
					{
						axisLeft.x = axisX;
						axisLeft.y = axisY;
					}
                    parameters.Get<Dictionary<int, float>>().TryGetValue(2, out axisRight.x);
                    parameters.Get<Dictionary<int, float>>().TryGetValue(3, out axisRight.y);
                    break;
                case Message.SetPage:
                {
                    page = parameters.Get<Page>();

                    // Update reads inShop every frame to choose between touch rotation and target
                    // following.
                    inShop = page == Page.Shop;
                    Camera.cullingMask = inShop ? shopCullingMask : mainCullingMask;

                    switch (page)
                    {
                        case Page.Base:
                        case Page.Main:

                            // Resets the shop's vertical shift; in perspective the SetZoom
                            // coroutine then sets localPosition z again.
                            Camera.transform.localPosition = Vector3.zero;
                            SetZoom(0);
                            Camera.transform.parent.localEulerAngles = new Vector3(45, 0, 0);
                            if (Camera.orthographic)
                            {
                                eulerAngles = new Vector3(0, mode == CameraMode.Ortographic45 ? 135 : 0, 0);
								eulerAngles += new Vector3(0, randomY.RandomElement(), 0);

                                transform.eulerAngles = eulerAngles;
                            }
                            else
                            {
                                eulerAngles = new Vector3(0, 0, 0);
                                transform.eulerAngles = eulerAngles;
                            }
                            break;
                        case Page.Shop:
                        {
                            SetZoom(shopZoom);
                            Camera.transform.parent.localEulerAngles = new Vector3(25, 0, 0);
                            // Set after SetZoom starts; a perspective zoom coroutine writes
                            // localPosition each frame and overwrites this y.
                            Camera.transform.localPosition = Vector3.up * shopY;

							if (Camera.orthographic)
							{
								eulerAngles = new Vector3(0, mode == CameraMode.Ortographic45 ? 180 : 0, 0);

								transform.eulerAngles = eulerAngles;
							}
							else
							{
								eulerAngles = new Vector3(0, 0, 0);
								transform.eulerAngles = eulerAngles;
							}

							break;
                        }
                    }
                    break;
                }
                case Message.Zoom:
                {
                    float percent = parameters.Get<float>();

                    SetZoom(percent);
                    // Reports only crossings of 0.5: from zoom 0.7, a 0.6 request raises nothing
                    // and a 0.4 request sends false and stores 0.4.
                    if (percent > 0.5f && zoom <= 0.5f)
                    {
                        zoom = percent;
                        Event(Message.ZoomPercent, true);
                    }
                    else if (percent <= 0.5f && zoom > 0.5f)
                    {
                        zoom = percent;
                        Event(Message.ZoomPercent, false);
                    }
                    break;
                }
                case Message.SwitchCamera:
                    SwitchMode();
                    break;
            }
        }

        void SetZoom(float percent)
        {
            // Stopping the running coroutine keeps a single animation writing the Clamper's
            // current value.
            if (coroutine != null) StopCoroutine(coroutine);
            if (Camera.orthographic)
            {
                coroutine = StartCoroutine(SetZoomOrtographic(percent));
            }
            else
            {
                coroutine = StartCoroutine(SetZoomPerspective(percent));
            }
        }

        System.Collections.IEnumerator SetZoomOrtographic(float percent)
        {
            // GetPercent maps the request to a target size; current then eases toward it.
            float target = zoomOrtographic.GetPercent(percent);

            while (Mathf.Abs(zoomOrtographic.current - target) > 0.01f)
            {

                // t is Time.deltaTime * 2, so from 10 toward 30 at 0.016 s the first step gives
                // 10.64, closing about 3% of the gap per frame.
                zoomOrtographic.current = Mathf.Lerp(zoomOrtographic.current, target, Time.deltaTime * 2);
                Camera.orthographicSize = zoomOrtographic.current;
                yield return null;
            }
            // The loop exits within 0.01 of the target, so the value is snapped to it exactly.
            zoomOrtographic.current = target;
            Camera.orthographicSize = zoomOrtographic.current;
        }

        System.Collections.IEnumerator SetZoomPerspective(float percent)
        {
            float target = zoomConstraints.GetPercent(percent);

            while (Mathf.Abs(zoomConstraints.current - target) > 0.01f)
            {

                zoomConstraints.current = Mathf.Lerp(zoomConstraints.current, target, Time.deltaTime * 2);
                // Perspective zoom dollies the camera along its parent's local z instead of
                // changing field of view.
                Camera.transform.localPosition = new Vector3(0, 0, zoomConstraints.current);
                yield return null;
            }
            zoomConstraints.current = target;
            Camera.transform.localPosition = new Vector3(0, 0, zoomConstraints.GetPercent(percent));
        }
    }
}
