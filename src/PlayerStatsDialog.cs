/*
 * Fills three Table components from a PlayerInfo and activates the dialog. hide and closeButton
 * deactivate it again.
 */
using UnityEngine;

public class PlayerStatsDialog : MonoBehaviour {

	public Table basicInfo;
	public Table performanceStats;
	public Table strengthsWeaknesses;

	public void show(PlayerInfo pi){

		Debug.Log("PlayerStatsDialog:show()");

		gameObject.SetActive(true);
		
		// Row 0 holds the basic details. The batting style reads RHB or LHB depending on
		// isRightHanded.
		basicInfo.setTexts(0, "NAME : " + pi.name, "AGE : " + pi.age, "TEAM : " + pi.country, "ROLE: " + pi.role, pi.isRightHanded ? "STYLE : RHB" : "STYLE : LHB", "S/R : " + pi.sr);

		// Ability is scaled by 20 to give a percentage, so an ability of 4 shows "80%". The form
		// text and its colour come from FormUtil.
		performanceStats.setTexts(0, (pi.ability.batting*20).ToString()+"%", FormUtil.getForm(pi.battingForm));
		performanceStats.setTexts(1, (pi.ability.bowling*20).ToString()+"%", FormUtil.getForm(pi.bowlingForm));
		performanceStats.setTexts(2, (pi.ability.fielding*20).ToString()+"%", FormUtil.getForm(pi.fieldingForm));

		performanceStats.texts[0].texts[1].color = FormUtil.getFormColor(pi.battingForm);
		performanceStats.texts[1].texts[1].color = FormUtil.getFormColor(pi.bowlingForm);
		performanceStats.texts[2].texts[1].color = FormUtil.getFormColor(pi.fieldingForm);

		// The bar width is set through anchorMax.x as ability / 5 * 0.9 + 0.1. An ability of 0
		// gives 0.1, 3 gives 0.64 and 5 gives 1.0. The float cast avoids integer division.
		performanceStats.images[0].images[0].rectTransform.anchorMax = MyMath.setX(performanceStats.images[0].images[0].rectTransform.anchorMax, (float)pi.ability.batting/5*0.9f+0.1f);
		performanceStats.images[1].images[0].rectTransform.anchorMax = MyMath.setX(performanceStats.images[1].images[0].rectTransform.anchorMax, (float)pi.ability.bowling/5*0.9f+0.1f);
		performanceStats.images[2].images[0].rectTransform.anchorMax = MyMath.setX(performanceStats.images[2].images[0].rectTransform.anchorMax, (float)pi.ability.fielding/5*0.9f+0.1f);

		strengthsWeaknesses.setTexts(0, pi.battingStrength, pi.battingWeakness);
		strengthsWeaknesses.setTexts(1, pi.bowlingStrength, pi.bowlingWeakness);
		strengthsWeaknesses.setTexts(2, pi.fieldingStrength, pi.fieldingWeakness);
	}

	public void hide(){

		Debug.Log("PlayerStatsDialog:hide()");

		gameObject.SetActive(false); 
	}

	public void closeButton(){

		Debug.Log("PlayerStatsDialog:closeButton()");
		hide();
	}
}
