/*
 * Holds game data the UI reads apart from the player object: label text by key, tournament
 * definitions and a capped tournament history, newly unlocked locations kept in PlayerPrefs as
 * JSON, and location unlock and purchase rules. The constructor loads the unlocked locations, then
 * the saved tournament history, then the tournament definitions. A tournament parsing exception is
 * only logged as a warning, so the lists keep whatever was added before it. Labels reach
 * findDataForKey through getDataForKey, and saving writes at most the last 20 history entries
 * through DataStoring.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;
using pririto.storage;
using UnityEngine;

namespace pririto.bslots
{
    public class BSlotsDataHandler
    {
        private BSlotsDataKeysMap dataMap;
        private pririto.storage.StorageManager manager;

        public BSlotsDataHandler(pririto.storage.StorageManager manager, Dictionary<string, object> gameConfig = null)
        {
            this.dataMap = new BSlotsDataKeysMap(this);
			this.manager = manager;
			
			// A missing key falls back to "[]", so a new install starts with an empty list of
			// unlocked locations.
			var retValue = Json.Deserialize( PlayerPrefs.GetString( "player_newlyUnlockedLocations", "[]") ) as IList;
			processNewlyUnlockedLocations( retValue );
            
            // Both lists must exist before parsing, because ParseTournament saves or fills
            // tournamentHistory and ParseTournamentsDefinition adds to tournaments.
            tournamentHistory = new List<Dictionary<string, object>>();
            tournaments = new List<Dictionary<string, object>>();
            
            try
            {
                // Prefixes the definitions file name with the configured resources data path
                // before loading it.
                tournamentDefPath = App.Config.ResourcesDataPath + "/" + tournamentDefPath;
                ParseTournament();
                ParseTournamentsDefinition();
                
            }
            catch (Exception)
            {
                Debug.LogWarning("Error parsing tournaments, but app is fine");
            }

        }

		/// <summary>
		/// Maps label keys to display strings, reading live player, economy and package data on
		/// each call, so a label shows the values current when it binds.
		/// </summary>
		protected class BSlotsDataKeysMap
		{
            private BSlotsDataHandler dataHandler;
            public BSlotsDataKeysMap(BSlotsDataHandler dataHandler)
            {
                this.dataHandler = dataHandler;
            }
			
			/// <summary>
			/// Finds the data for key. This is the last
			/// resort in finding data to display in labels.
			/// </summary>
			public string findDataForKey (string key, string index, string innerIndex)
			{
				var retValue = "";
				
                switch (key)
                {
					case "player_level" :
						retValue = App.Player.level.ToString();
						break;
						
					case "player_coins" :
						retValue = App.Player.Properties.coins.ToString();
						break;
					
					case "player_credits" :
						retValue = App.Player.credits.ToString();
						break;
						
					case "player_keys" :
						retValue = App.Player.Properties.keys.ToString();
						break;
						
					case "player_experience" :
						retValue = App.Player.experience.ToString();
						break;
						
					case "level_credits" :
						// Only the level credit bonus gets a leading "+".
						retValue = "+"+Economy.levelCreditBonus.ToString();
						break;
						
					case "level_coins" :
						retValue = Economy.levelCoinBonus.ToString();
						break;
						
					case "level_keys" :
						retValue = Economy.levelKeyBonus.ToString();
						break;
						
					// store display cases
					case "credit_store_price" :
						// The store keys take index as a 1-based string, so "1" reads package 0;
						// an index that is not a number makes int.Parse throw.
						retValue = PackagesManager.GetPriceByIndex("credits", int.Parse(index)-1 ).ToString();
						break;
						
					case "credit_store_sale_price" :
						retValue = PackagesManager.GetSalePriceByIndex("credits", int.Parse(index)-1 ).ToString();
						break;
						
					case "credit_store_credits" :
						retValue = PackagesManager.GetCreditsAmountByIndex("credits",int.Parse(index)-1 ).ToString();
						break;
						
					case "credit_store_id" :
						retValue = PackagesManager.GetIdByIndex("credits", int.Parse(index)-1 );
						break;
						
					case "slots_payout" :
						retValue = "SLOTS 2.0--this-needs-implmentation-if-its-even-used";
						break;
						
					case "contact_email" :
						// The support address is chosen from the player's total purchase, cast to
						// int.
						retValue = App.Config.GetSupportEmail((int)App.Player.TotalPurchase);
						break;
					case "player_powerups":
						// "n0" groups thousands with no decimals, e.g. 1234 powerups show "1,234"
						// in a comma-grouping culture.
						retValue = App.Player.Properties.powerups.Count.ToString("n0");
						break;
		   

                    default :
						// Unknown keys return a message naming the key instead of throwing, so a
						// mistyped key shows up in the label itself.
						retValue = "DataHandler. No data for key " + key;
                        break;
				}
				return retValue;
			}
		}
		
		public List<Dictionary<string, object>> tournamentHistory; // recent tournament history
		public List<Dictionary<string, object>> tournaments; // currently configured tournaments
		private static string tournamentPath = "tournament_history"; // history of all tournaments
		private static string tournamentDefPath = "tournaments"; // defitions of tournaments
		
		public void SaveTournaments()
		{
			var tournaments = new Dictionary<string, object>();
			// Saves only the last 20 entries: with 25 in memory, GetRange(5, 20) writes entries 5
			// to 24, and the in-memory list keeps all 25.
			tournaments.Add("tournaments", (tournamentHistory.Count > 20)?tournamentHistory.GetRange(tournamentHistory.Count- 20, 20): tournamentHistory as System.Object);
			var store = new DataStoring();
			PlayerPrefs.SetInt("player_tournament_played", 2);
			PlayerPrefs.Save();
			// Once a save happens, the "free" key is removed from the first configured tournament,
			// if present.
			if (this.tournaments.Count > 0 && this.tournaments[0].ContainsKey("free"))
			{
				this.tournaments[0].Remove("free");
			}
			store.SaveData(tournaments, tournamentPath);
		}
		
		private void ParseTournament()
		{
			var store = new DataStoring();
			var tournamentData = store.LoadData(tournamentPath);
			// With no saved history, the empty in-memory list is written so the next load finds
			// stored data.
			if (tournamentData == null)
			{
				//no history
				var tournaments = new Dictionary<string, object>();
				tournaments.Add("tournaments", this.tournamentHistory as System.Object);
				store.SaveData(tournaments, tournamentPath);
			}
			else //we have tournament history so let's read it
			{
				populateTournamentStatistics(tournamentData);
			}
			
		}
		
		private void ParseTournamentsDefinition()
		{
			var store = new DataStoring();
			var data = store.LoadFromResources(tournamentDefPath);
			if (data == null)
			{
				Debug.LogWarning("could not parse tournaments definition " + tournamentDefPath);
				return;
			}
			
			// Each definition gets an order from its position, starting at 1. Its exp is taken
			// from the entry when it has "exp", and otherwise from Game.getTournamentExp of its
			// rank, which is 0 when the rank is missing.
			IList tournamentdef = data["tournaments"] as IList;
			int ranking = 1;
			int lastTourn = PlayerPrefs.GetInt("player_tournament_played", 0);
			foreach (var item in tournamentdef)
			{
				JsonDictionary tournamentEntry = new JsonDictionary(item as System.Collections.IDictionary);
				Dictionary<string, object> tournament = new Dictionary<string, object>();
				tournament.Add("name", tournamentEntry.getString("name", string.Empty));
				tournament.Add("fee", tournamentEntry.getString("fee", string.Empty));
				tournament.Add("icon", tournamentEntry.getString("icon", string.Empty));
				tournament.Add("order", ranking);
				tournament.Add("exp", (tournamentEntry.getData().Contains("exp"))? tournamentEntry.getInt("exp", 0):(int)Game.getTournamentExp(tournamentEntry.getInt("rank",0)));
				tournaments.Add(tournament);
				ranking++;
			}
			
			// keep at most the 20 most recent tournament records
			if (tournamentHistory.Count > 20)
			{
				// Trims the in-memory history to its last 20 entries, matching what
				// SaveTournaments writes.
				tournamentHistory = tournamentHistory.GetRange(tournamentHistory.Count - 20, 20);
			}
		}
		
		private void populateTournamentStatistics(IDictionary data)
		{
			IList historyTournaments = data["tournaments"] as IList;
			foreach (var item in historyTournaments)
			{
				JsonDictionary historyEntry = new JsonDictionary(item as System.Collections.IDictionary);

				Dictionary<string, object> record = new Dictionary<string, object>();
				record.Add("name",historyEntry.getString("name", string.Empty));
				// DateTime.Parse and double.Parse throw on a missing or bad value; that entry is
				// skipped and the others are kept.
				try
				{
					record.Add("date",DateTime.Parse(historyEntry.getString("date", string.Empty)));
					// A missing rank or exp becomes 0 through getInt's default rather than
					// skipping the entry.
					record.Add("rank",historyEntry.getInt("rank", 0)); 
					record.Add("exp",historyEntry.getInt("exp", 0));
					record.Add("payout", double.Parse(historyEntry.getString("payout", string.Empty), NumberStyles.Any) );
				}
				catch (FormatException)
				{
					continue;
				}
				tournamentHistory.Add(record);
			}
			
		}
		
		public List<string> newlyUnlockedLocations;
		private void processNewlyUnlockedLocations( IList locs )
		{
			newlyUnlockedLocations = new List<string>();
			
			foreach( var loc in locs )
			{
				// Every stored value is turned into text with ToString, so numbers in the JSON
				// become strings.
				newlyUnlockedLocations.Add( loc.ToString() );
			}
		}
		
		public void AddNewlyUnlockedLocations( string newLoc )
		{
			// dont add dupes!
			if (newlyUnlockedLocations.Contains(newLoc))
				return;
			
			// Every change rewrites the whole list to PlayerPrefs as JSON; unlike SaveTournaments,
			// these methods do not call PlayerPrefs.Save.
			newlyUnlockedLocations.Add(newLoc);
			// push it back into player prefs
			PlayerPrefs.SetString( "player_newlyUnlockedLocations", Json.Serialize(newlyUnlockedLocations) );
		}
		
		public void ClearNewlyUnlockedLocations()
		{
			newlyUnlockedLocations.Clear();
			PlayerPrefs.SetString( "player_newlyUnlockedLocations", Json.Serialize(newlyUnlockedLocations));
		}
		
		public void RemoveNewlyUnlockedLocation ( string rmLoc )
		{
			// Removing a location that is not in the list still rewrites the stored value.
			newlyUnlockedLocations.Remove(rmLoc);
			PlayerPrefs.SetString("player_newlyUnlockedLocations", Json.Serialize(newlyUnlockedLocations));
		}

        public string getDataForKey(string key, string index, string innerIndex)
        {
			return dataMap.findDataForKey(key, index, innerIndex);
        }
		
		// Virtual Currencies Uno
		public string getPlayerVirtualCurrencies()
		{
			if( SlotsApp.getGame() == GlobalGameNames.GameNames.SLOTS_POWER_SPIN )
			{
				// Only Power Spin includes keys; e.g. 500 credits and 3 keys give "C=500 K= 3".
				return "C=" + App.Player.credits + " K= " + App.Player.Properties.keys;
			}
			
			return "C=" + App.Player.credits;
		}
				
		public pririto.storage.KnobsModel getKnobs()
		{
			// The cast throws InvalidCastException if the stored "knobs" data is of another type.
			return (pririto.storage.KnobsModel)manager.getData("knobs");
		}
		
				
		/// <summary>
		/// True for an UNKNOWN game, else once the player's level reaches the location's unlock level.
		/// </summary>
		public bool IsLocationUnlocked(string locationId)
		{
			if(SlotsApp.getGame() == GlobalGameNames.GameNames.UNKNOWN) return true;
			
			var locationModel = LevelManager.Instance.GetLevelDefinition(locationId);
            // Example: with unlock level 10, a player at level 9 gets false and a player at level
            // 10 gets true.
            var belowUnlockLevel = App.Player.level < locationModel.unlockLevel;

            if (belowUnlockLevel)
			{
				return false;
			}
			return true;
		}

        public bool PurchaseLocation(string locationId)
        {
            if(locationId == null)//null not coming from golden era.
                return false;

            // A location the player already owns succeeds without charging credits.
            if (App.Player.Properties.Locations.Contains(locationId))
			{
				return true;
			}
			
            // Costs a fixed 2500 credits: a player with 3000 pays and keeps 500, while one with
            // 2499 is not charged and gets false.
            var notEnoughCredits = App.Player.credits < 2500;
            if ( notEnoughCredits )
			{
				return false;
			}
			
            App.Player.AddCredits(-2500);
			App.Player.Properties.Locations.Add(locationId);
			// The state is saved after both the charge and the new location are applied.
			App.Player.SaveState();
            return true;
        }
		
		public bool GameHasPowerups(GlobalGameNames.GameNames currGame)
		{
			// Only Power Spin reports powerups.
			if(currGame == GlobalGameNames.GameNames.SLOTS_POWER_SPIN){ return true;}
			return false;
		}
		
		#region MoonsAndXP
		public string IsNewMachineUnlocked(int playerLevel)
		{
			// Returns null outside Power Spin, above level 46, when no location unlocks at exactly
			// this level, or when the player already owns it; otherwise it returns that location's
			// name.
			if( SlotsApp.getGame() != GlobalGameNames.GameNames.SLOTS_POWER_SPIN ){ return null; }
            
            if (App.Player.level > 46)
            {
				Debug.LogWarning("Over level 46. Disabled the 'new locations' level unlocking, until we are ready to release them");
				return null;
			}
			
			// The level-46 cap checks App.Player.level, while the lookup uses the playerLevel
			// argument.
			if(App.Player.Properties.Locations.Contains(GetLocationUnlockedByLevel(playerLevel)))
			{
				return null;
			}
			return GetLocationUnlockedByLevel(playerLevel);
		}
		
		public string GetLocationUnlockedByLevel(int playerLevel)
		{
			// The first level whose unlockLevel equals playerLevel wins; a level between unlock
			// levels returns null.
			for(int i = 0; i < LevelManager.Instance.levels.Length; i++)
			{
				if(LevelManager.Instance.levels[i].unlockLevel == playerLevel)
				{
					return LevelManager.Instance.levels[i].levelName;
				}
			}
			return null;
		}
		
	
		public bool isLocationPurchased(string locationId)
		{
			Player playerRef = App.Player;
			// Purchased only means the id is in the player's locations list, while
			// IsLocationUnlocked checks the level instead.
			if(playerRef.Properties.Locations.Contains(locationId)) 
			{
				return true;
			}
			
			return false;
		}
		#endregion

    }
}
