/*
 * Shows the players in AllPlayerData one at a time on a single Player object taken from
 * PlayerGOholder. Start places that object at showPlayerAt and builds the entry at playerIndex.
 * nextPlayer and prevPlayer step the index with wraparound and rebuild the same object. Each build
 * looks up the model definition by keyName and modelConfig, applies the "Bowler2" high-poly role
 * and shows the prefab name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerShowcase : MonoBehaviour {

	private Player p1;
	public Transform showPlayerAt;

	public Text playerName;
	public int playerIndex;

	void Start(){
		// playerIndex is used as set in the inspector, with no wrapping, so it must be a valid
		// index when Start runs.
		p1 = PlayerGOholder.pp.getPlayer ();
		p1.transform.position = showPlayerAt.position;
		p1.transform.rotation = showPlayerAt.rotation;
		p1.createPlayer (AllModelDefinations.amd.getModelDefination (AllPlayerData.apd.allplayerInfo [playerIndex].keyName, AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig), AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig);
		p1.playerRenderer.createHighPolyRole ("Bowler2");
		playerName.text = AllPlayerData.apd.allplayerInfo [playerIndex].modelDefinationPrefabName;
	}

	public void nextPlayer(){
		playerIndex++;

		// Wraps to the start after the last entry. For example, with a Count of 5, index 4 becomes
		// 5 and then 0.
		if (playerIndex >= AllPlayerData.allPlayerInfos.Count) {
			playerIndex = 0;
		}

		if (Match.mmd.gameMode.mode == Mode.TEST) {
			p1.createPlayer (AllModelDefinations.amd.getModelDefination (AllPlayerData.apd.allplayerInfo [playerIndex].keyName, AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig), AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig);
		} else {
			p1.createPlayer (AllModelDefinations.amd.getModelDefination (AllPlayerData.apd.allplayerInfo [playerIndex].keyName, AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig), AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig);
		}
		p1.playerRenderer.createHighPolyRole ("Bowler2");
		playerName.text = AllPlayerData.apd.allplayerInfo [playerIndex].modelDefinationPrefabName;
	}

	public void prevPlayer(){
		playerIndex--;

		// Wraps to the end before the first entry. For example, index 0 becomes -1 and then Count
		// - 1.
		if (playerIndex < 0) {
			playerIndex = AllPlayerData.allPlayerInfos.Count - 1;
		}

		if (Match.mmd.gameMode.mode == Mode.TEST) {
			p1.createPlayer (AllModelDefinations.amd.getModelDefination (AllPlayerData.apd.allplayerInfo [playerIndex].keyName, AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig), AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig);
		} else {
			p1.createPlayer (AllModelDefinations.amd.getModelDefination (AllPlayerData.apd.allplayerInfo [playerIndex].keyName, AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig), AllPlayerData.apd.allplayerInfo [playerIndex].modelConfig);
		}
		p1.playerRenderer.createHighPolyRole ("Bowler2");
		playerName.text = AllPlayerData.apd.allplayerInfo [playerIndex].modelDefinationPrefabName;
	}

}
