/*
 * Diorama viewer: this pivot glides toward the selected award, the player orbits it by dragging
 * and zooms the first camera by pinching, and each diorama can be bought with the premium
 * currency. Awake builds the unlocked flags from saved purchases. Update, NewDiorama and
 * BuyDiorama read those flags, and BuyDiorama also sets them. NewDiorama wraps the selection
 * around the awards array and shows only the selected award and its two neighbours.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardCamera : MonoBehaviour
{
	public Transform[] awards;
	public int selectedAward;
	public BuyButtonDiorama buyFader;
	public Text dioramaText;
	public string[] dioramaTexts;
	/// <summary>
	/// One purchased flag per award, indexed like awards and filled in Awake.
	/// </summary>
	private bool[] unlockedDiorama;
	/// <summary>
	/// Previous pointer position for drag deltas; Vector2.zero means no drag is in progress, so the
	/// next frame only records a position.
	/// </summary>
	private Vector2 lastMouse = Vector2.zero;

	private void EnableBuyButton(bool isEnable)
	{
		// The price is written before visibility is toggled, so the label always matches the
		// current selectedAward.
		this.buyFader.currencyText.text = this.GetCost().ToString();
		this.buyFader.buttonParent.gameObject.SetActive(isEnable);
	}

	private void Awake()
	{
		this.unlockedDiorama = new bool[this.awards.Length];
		for (int index = 0; index < this.unlockedDiorama.Length; ++index)
			this.unlockedDiorama[index] = BuffSkill.HasAwardBought(index);
		// selectedAward is used here without a range check, so its inspector value must lie within
		// the awards array.
		this.EnableBuyButton(!this.unlockedDiorama[this.selectedAward]);
		this.ResetPosition();
	}

	private void ResetPosition()
	{
		// Zoom is the z position of the first camera; 14 lies inside the 5 to 21 range that
		// pinching allows.
		Camera.allCameras[0].transform.localPosition = new Vector3(0.0f, 0.0f, 14f);
		this.transform.localRotation = Quaternion.Euler(67f, 90f, 0.0f);
	}

	private void Update()
	{
		// Eases toward the award at a rate of five times the frame time instead of snapping to it.
		this.transform.position = Vector3.Lerp(this.transform.position, this.awards[this.selectedAward].position, Time.deltaTime * 5f);
		if (this.unlockedDiorama[this.selectedAward])
			this.dioramaText.text = this.dioramaTexts[this.selectedAward];
		else
			this.dioramaText.text = string.Empty;
		if (Input.touchCount == 2)
		{
			Camera sceneCamera = Camera.allCameras[0];
			Touch touch1 = Input.GetTouch(0);
			Touch touch2 = Input.GetTouch(1);
			Vector2 touch1Previous = touch1.position - touch1.deltaPosition;
			Vector2 touch2Previous = touch2.position - touch2.deltaPosition;
			float previousDistance = (touch1Previous - touch2Previous).magnitude;
			float currentDistance = (touch1.position - touch2.position).magnitude;
			// Fingers moving from 200 to 180 pixels apart give a delta of 20, which pushes z up by
			// 2, away from the award, before the 5 to 21 clamp.
			float pinchDelta = previousDistance - currentDistance * 1f;
			Vector3 localPosition = sceneCamera.transform.localPosition;
			localPosition.z += pinchDelta * 0.1f;
			if (localPosition.z < 5f)
				localPosition.z = 5f;
			if (localPosition.z > 21f)
				localPosition.z = 21f;
			sceneCamera.transform.localPosition = localPosition;
			// Clearing lastMouse stops the end of a pinch from turning into a sudden rotation on
			// the next one-finger frame.
			this.lastMouse = Vector2.zero;
		}
		else if (Input.GetMouseButton(0) || Input.touchCount == 1)
		{
			Vector3 eulerAngles = this.transform.localRotation.eulerAngles;
			Vector3 pointer;
			if (Input.touchCount == 1)
				pointer = Input.GetTouch(0).position;
			else
				pointer = Input.mousePosition;
			if (this.lastMouse != Vector2.zero)
			{
				// Vertical motion tilts around x and horizontal motion turns around y, at 0.2
				// degrees per pixel.
				Vector3 drag = new Vector3(pointer.y - this.lastMouse.y, pointer.x - this.lastMouse.x, 0.0f) * 0.2f;
				Vector3 euler = eulerAngles + drag;
				// Pitch is clamped to 45 through 85 degrees and yaw to 50 through 130 degrees.
				if (euler.x < 45f)
					euler.x = 45f;
				if (euler.x > 85f)
					euler.x = 85f;
				float turnLimit = 50f;
				if (euler.y < turnLimit)
					euler.y = turnLimit;
				if (euler.y > 180f - turnLimit)
					euler.y = 180f - turnLimit * 1f;
				this.transform.localRotation = Quaternion.Euler(euler);
			}
			this.lastMouse = pointer;
		}
		else
			this.lastMouse = Vector2.zero;
	}

	private int GetCost()
	{
		// The price grows with the position in the list: award 0 costs 30 and award 2 costs 90.
		return 30 * (this.selectedAward + 1);
	}

	public void BuyDiorama()
	{
		// If UnlockWithSakura returns false, the purchase stops here and nothing changes.
		if (!ScoreTable.UnlockWithSakura(this.GetCost()))
			return;
		// Special achievement ids start at 1 for award 0; id 12 is granted below once every flag
		// is set.
		AchievementSystem.UnlockSpecial(1 + this.selectedAward);
		this.unlockedDiorama[this.selectedAward] = true;
		this.EnableBuyButton(false);
		BuffSkill.BuyAward(this.selectedAward);
		if (!this.AllDioramasUnlocked())
			return;
		AchievementSystem.UnlockSpecial(12);
	}

	public bool AllDioramasUnlocked()
	{
		for (int index = 0; index < this.unlockedDiorama.Length; ++index)
		{
			if (!this.unlockedDiorama[index])
				return false;
		}
		return true;
	}

	public void NewDiorama(bool next)
	{
		this.ResetPosition();
		if (next)
			++this.selectedAward;
		else
			--this.selectedAward;
		// Wraps both ways: stepping back from 0 selects the last award, and stepping past the last
		// selects 0.
		if (this.selectedAward < 0)
			this.selectedAward = this.awards.Length - 1;
		if (this.selectedAward >= this.awards.Length)
			this.selectedAward = 0;
		this.EnableBuyButton(!this.unlockedDiorama[this.selectedAward]);
		for (int index = 0; index < this.awards.Length; ++index)
			this.awards[index].gameObject.SetActive(false);
		// Activates the selected award and both neighbours with wrapping, so with five awards and
		// index 0 selected, awards 4, 0 and 1 are shown.
		for (int index = this.selectedAward - 1; index <= this.selectedAward + 1; ++index)
		{
			if (index < 0)
				this.awards[this.awards.Length - 1].gameObject.SetActive(true);
			else if (index >= this.awards.Length)
				this.awards[0].gameObject.SetActive(true);
			else
				this.awards[index].gameObject.SetActive(true);
		}
	}
}
