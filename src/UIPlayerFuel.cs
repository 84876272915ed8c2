/*
 * A per-player fuel panel. Start caches the Fuel image and TeamName text, parks the panel at
 * offScreenPos and queues Init through Delays after 2 seconds. Init maps the player colour to one
 * of Game's four ships and one of App's four teams. With no ship it deactivates the panel;
 * otherwise it slides the panel in 2 seconds later. Update then refreshes the fuel fill each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using com.draritec.lib;

public class UIPlayerFuel: MonoBehaviour {

	public Ship.Player player;
	Ship ship;
	Image fuelbar;
	public float offScreenPos;
	public float onScreenPos;
	RectTransform recttransform;

	Text teamName;

	void Start() {
		fuelbar = this.gameObject.FindChild("Fuel").GetComponent<Image>();
		teamName = this.gameObject.FindChild("TeamName").GetComponent<Text>();

		recttransform = transform as RectTransform;
		Vector2 anchoredPosition = recttransform.anchoredPosition;
		anchoredPosition.x = offScreenPos;
		recttransform.anchoredPosition = anchoredPosition;

		Delays.Invoke(Init, 2, true);
	}

	void Init() {
		switch (player) {
		case Ship.Player.Red:
			ship = Game.inst.shipA;
			if (App.teamA != null) {
				teamName.text = App.teamA.UI;
			}
			break;
		case Ship.Player.Blue:
			ship = Game.inst.shipB;
			if (App.teamB != null) {
				teamName.text = App.teamB.UI;
			}
			break;
		case Ship.Player.Green:
			ship = Game.inst.shipC;
			if (App.teamC != null) {
				teamName.text = App.teamC.UI;
			}
			break;
		case Ship.Player.Yellow:
			ship = Game.inst.shipD;
			if (App.teamD != null) {
				teamName.text = App.teamD.UI;
			}
			break;
		}

		// ship stays null when the matching Game slot is empty or the player value has no case;
		// the deactivated panel is not shown again here.
		if (ship == null) {
			this.gameObject.SetActive( false );
            return;
        }

		Delays.Invoke(ShowUI, 2);
	}

	public void ShowUI() {
		// OutBack overshoots past onScreenPos and then settles; HideUI uses InBack, which pulls
		// back before leaving.
		recttransform.DOAnchorPosX( onScreenPos, 0.5f ).SetEase( Ease.OutBack );
	}

	public void HideUI() {
		recttransform.DOAnchorPosX( offScreenPos, 0.5f ).SetEase( Ease.InBack );
	}

	void Update() {
		if (ship == null) {
			return;
		}
		// With fuel 30 and maxFuel 120, the bar is a quarter full.
		fuelbar.fillAmount = ship.fuel / ship.maxFuel;
	}
}
