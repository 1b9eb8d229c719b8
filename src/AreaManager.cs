/*
 * Keeps the books of the area's buildings and runs the days, on the "Car" object of the level.
 * UpdateLabels counts the buildings of the scene (every AreaBuildingScript): which ones family 1
 * (the player) owns (Family_1_Buildings, the owned list), how many of each type the player owns and
 * how many there are (OwnedBuildingType_N / TotalBuildingType_N, read by name), the day's income,
 * and shows the money. While the game is not paused the day timer runs (saved in PlayerPrefs, so a
 * scene load goes on with it); at the end of each day every building of the player pays its money,
 * and each rival family 2 to 4 either sits out a day of its bomb or assassin counter (FD2 to FD4)
 * or attacks one building it does not own.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class AreaManager : MonoBehaviour {
	
	public Save_score saves;
	
	// Seconds in a day.
	private float DayLength = 120;
	private float DayTimer;
	
	[HideInInspector] public List<AreaBuildingScript> Family_1_Buildings = new List<AreaBuildingScript>();
	
	[HideInInspector] public int OwnedBuildingType_1, OwnedBuildingType_2, OwnedBuildingType_3, OwnedBuildingType_4, OwnedBuildingType_5;
	[HideInInspector] public int OwnedBuildingType_6, OwnedBuildingType_7, OwnedBuildingType_8, OwnedBuildingType_9, OwnedBuildingType_10;
	[HideInInspector] public int TotalBuildingType_1, TotalBuildingType_2, TotalBuildingType_3, TotalBuildingType_4, TotalBuildingType_5;
	[HideInInspector] public int TotalBuildingType_6, TotalBuildingType_7, TotalBuildingType_8, TotalBuildingType_9, TotalBuildingType_10;
	
	// Money the player's buildings make in a day; each AddProducedMoney adds its building's share.
	[HideInInspector] public int TotalIncome;
	// Buildings of the player taken by rival families (counted by AreaBuildingScript.Battle).
	[HideInInspector] public int BuildingsLost;
	
	
	void Start () {
		DayTimer = PlayerPrefs.GetFloat("DayTimer");
	}
	
	void Update () {
		if (!saves.Pause) {
			DayTimer += Time.deltaTime;
			if (DayTimer >= DayLength) {
				DayTimer = 0;
				NewDay();
			}
		}
	}
	
	void OnDestroy () {
		SaveDayTimer();
	}
	
	public void SaveDayTimer () {
		PlayerPrefs.SetFloat("DayTimer", DayTimer);
	}
	
	// Every building of the scene (each loop casts to AreaBuildingScript).
	Object[] Buildings () {
		return FindObjectsOfType(typeof(AreaBuildingScript));
	}
	
	void NewDay () {
		foreach (AreaBuildingScript Building in Buildings()) {
			if (Building.OwnedByFamily == 1) {
				Building.AddProducedMoney(false);
			}
		}
		
		for (int Family = 2; Family <= 4; Family++) {
			if (PlayerPrefs.GetInt("FD" + Family) > 0) {
				PlayerPrefs.SetInt("FD" + Family, PlayerPrefs.GetInt("FD" + Family) - 1);
			}
			else {
				RivalAttack(Family);
			}
		}
		
		UpdateLabels();
		SaveDayTimer();
		Debug.Log("New day. Income: " + TotalIncome + ", buildings lost: " + BuildingsLost);
	}
	
	// The family sends 1 to 5 gangsters of level 1 to 3 against a random building it does not own.
	void RivalAttack (int Family) {
		List<AreaBuildingScript> Targets = new List<AreaBuildingScript>();
		foreach (AreaBuildingScript Building in Buildings()) {
			if (Building.OwnedByFamily != Family) {
				Targets.Add(Building);
			}
		}
		
		if (Targets.Count > 0) {
			Targets[Random.Range(0, Targets.Count)].Battle(Family, Random.Range(1, 6), Random.Range(1, 4));
		}
	}
	
	/// <summary>
	/// True when the family owns a building of the type; that building's id is then kept in
	/// saves.CheckedBuilingID, where the callers look for it (whether that gun shop is upgraded).
	/// </summary>
	public bool CheckForBuildingType (int Family, int Type) {
		foreach (AreaBuildingScript Building in Buildings()) {
			if (Building.OwnedByFamily == Family && Building.BuildingType == Type) {
				saves.CheckedBuilingID = Building.Building_ID;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Counts the buildings again after anything changed hands or levels, sums the day's income and
	/// shows the money.
	/// </summary>
	public void UpdateLabels () {
		Family_1_Buildings.Clear();
		TotalIncome = 0;
		for (int Type = 1; Type <= 10; Type++) {
			GetType().GetField("OwnedBuildingType_" + Type).SetValue(this, 0);
			GetType().GetField("TotalBuildingType_" + Type).SetValue(this, 0);
		}
		
		foreach (AreaBuildingScript Building in Buildings()) {
			AddOne("TotalBuildingType_" + Building.BuildingType);
			if (Building.OwnedByFamily == 1) {
				Family_1_Buildings.Add(Building);
				AddOne("OwnedBuildingType_" + Building.BuildingType);
				Building.AddProducedMoney(true);
			}
		}
		
		// Thousands split by dots, as the other scripts write the money.
		GameObject.Find("MoneyLabel").GetComponent<UILabel>().text = saves.Money.ToString("#,0", new NumberFormatInfo { NumberGroupSeparator = "." });
	}
	
	void AddOne (string Field) {
		GetType().GetField(Field).SetValue(this, (int)GetType().GetField(Field).GetValue(this) + 1);
	}
}
