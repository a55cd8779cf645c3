/*
 * Eases the content container toward a target after a drag, with the target's y clamped between
 * two marker transforms. Start turns easing on. DragEnd runs only while the ScrollRect scrolls
 * vertically; it sets the target from _cPoint through CheckPosition and turns easing back on.
 * OnDrag turns easing off, and Update stops it once _cPoint reaches _bPoint's world y.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(ScrollRect))]      
public class ScrollSnap : MonoBehaviour {
    /// <summary>
    /// Number of pages to be added
    /// </summary>
    [Tooltip("How Many points to add")]
    public int Screens = 1;

    /// <summary>
    /// Starting page index
    /// </summary>
    [Tooltip("which point to start on (starting at 1 for you designers)")]
    public int StartingPoint = 1;

    /// <summary>
    /// Container with group of pages
    /// </summary>
    [Tooltip("the container the screens or pages belong to")]
    public Transform ScreensContainer;

	public Transform _aPoint;
	public Transform _bPoint;
	public Transform _cPoint;

	public Vector3[] _positions;
	private ScrollRect _scroll_rect;
	private Vector3 _lerp_target;
	private bool  _lerp;

	void Start () {
        _scroll_rect= gameObject.GetComponent<ScrollRect>();
		_scroll_rect.inertia = true;

		_lerp = true;	
	}

	void Update () {

		if (_lerp)
		{
			// A factor of 10 times deltaTime closes a fixed share of the remaining gap each frame,
			// about a sixth at 60 fps, so the motion slows near the target.
			ScreensContainer.localPosition = Vector3.Lerp (ScreensContainer.localPosition, _lerp_target, 10f * Time.deltaTime);
			if(_cPoint.position.y >= _bPoint.position.y)
			{
				_lerp = false;
			}
		} 
	}

	public void DragEnd() 
	{
		if(_scroll_rect.vertical == true)
		{
			_lerp = true;
			_lerp_target = CheckPosition(_cPoint.localPosition);
		}
	}

	public void OnDrag()
	{
		_lerp = false;
	}	

	/// <summary>
	/// Only y changes, clamped between the local y of _aPoint below and _bPoint above; e.g. a
	/// start.y of 120 with _bPoint at 100 gives 100.
	/// </summary>
	private Vector3 CheckPosition(Vector3 start)
	{
		Vector3 result = start;

		//end boundary
		if (start.y < _aPoint.localPosition.y) {
			result.y = _aPoint.localPosition.y;
			 if (RunnerHero.DebugMode) { Debug.Log ("Yesh a"); }

		}

		//start boundary
		if (start.y > _bPoint.localPosition.y) {
			result.y = _bPoint.localPosition.y;	
			if (RunnerHero.DebugMode) { Debug.Log ("Yesh b"); }

		}
		return result;
	}
}
