using UnityEngine;

/// <summary>
/// This NGUI-specific script allows you to expand the Camera's field of view beyond the 1:1 orthographic viewing range.
/// It works by adjusting the camera's orthographicSize and rect parameters to match the provided target transforms.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Only topLeft is checked, so deactivating it disables this camera.
			if (topLeft.gameObject.activeInHierarchy)
			{
				var tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				var br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Normalized viewport rect, with screen origin at bottom-left, so y comes from
				// bottomRight. Example: tl (100,500), br (300,200) on 800x600 gives (0.125, 0.333,
				// 0.25, 0.5).
				var rect = new Rect(tl.x / Screen.width,
									br.y / Screen.height,
									(br.x - tl.x) / Screen.width,
									(tl.y - br.y) / Screen.height);

				// Scaling by the height fraction keeps world units per pixel the same as fullSize
				// over the full screen.
				var size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
