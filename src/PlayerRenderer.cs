using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// What a player looks like: the model's look, the parts each role shows (helmet and bat for the
/// batsmen, keeping gloves for the keeper), the name, number and country on the shirt, and the
/// demo ball and bat held in the menus.
/// </summary>
public class PlayerRenderer : MonoBehaviour
{
	public string role = "unAssigned";

	public MeshRenderer bat;
	public Renderer helmetTop;
	public Renderer helmetBottom;
	public Renderer keeperGloves;
	public GameObject demoBall;
	public GameObject demoBat;

	public TextMeshPro playerNameTextMesh;
	public TextMeshPro playerNumberTextMesh;
	public TextMeshPro playerCountryTextMesh;

	[System.NonSerialized]
	public ModelDefination modelDefination;
	public Dictionary<string, ModelLookConfig> lookConfig;

	/// <summary>
	/// Keeps the model definition and look for the model; the role parts are set by refreshModel.
	/// </summary>
	public void createLook(ModelDefination playerModelDefination, Dictionary<string, ModelLookConfig> lookConfig)
	{
		modelDefination = playerModelDefination;
		this.lookConfig = lookConfig;
		refreshModel();
	}

	/// <summary>
	/// The full model for a role: the role is kept and its parts shown.
	/// </summary>
	public void createHighPolyRole(string role)
	{
		this.role = role;
		refreshModel();
	}

	/// <summary>
	/// Shows the parts of the current role: the batsman and runner wear the helmet and carry the
	/// bat, the keeper his gloves, every other role none of them.
	/// </summary>
	public void refreshModel()
	{
		bool batting = role == "Batsman0" || role == "Runner1";
		helmetTop.enabled = batting;
		helmetBottom.enabled = batting;
		bat.enabled = batting;
		keeperGloves.enabled = role == "wicketkeeper4";
	}

	public void showDemoBallInHand()
	{
		demoBall.SetActive(true);
	}

	public void hideDemoBallInHand()
	{
		demoBall.SetActive(false);
	}

	public void ShowDemobatInHand()
	{
		demoBat.SetActive(true);
	}

	public void hideDemoBatInHand()
	{
		demoBat.SetActive(false);
	}
}
