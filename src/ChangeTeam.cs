using UnityEngine;

public class ChangeTeam : MonoBehaviour {
	void Start () {
	
	}

	void OnMouseDown () {
		GameObject player = FindPlayer();
		ClassManager playerClass = player.GetComponent<ClassManager>();
		// Red maps to Blue, any other team to Red, so a team outside Red ends up on Red.
		playerClass.SetTeamTo (playerClass.Team == Team.Red ? (int)Team.Blue : (int)Team.Red);
		
		GameObject.Find ("Team").GetComponent<GUIText>().text = playerClass.Team.ToString();
		player.GetComponent<HealthController>().Spawn();
		
		GameObject.Find("MPMenu").SetActive(false);
	}

	GameObject FindPlayer () {
		// Picks the first tagged player whose NetworkView is owned locally; null when none exists.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player"))
		{
			NetworkView view = go.GetComponent<NetworkView>();
			
			if (view.isMine) return go;
		}
		return null;
	}
}
