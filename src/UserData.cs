/*
 * Static dictionaries shared across the process hold per-level stars and scores keyed by level
 * number, plus booster, reward and extra server data. Score describes one leaderboard row, and
 * FriendsOnMap a friend's level with an avatar, both as plain property bags.
 */
using System.Collections.Generic;
using UnityEngine;

public static class UserData 
{
	public static Dictionary <int, int> levelStars = new Dictionary<int, int> ();
	public static Dictionary <int, int> levelScores = new Dictionary<int, int> ();
	public static Dictionary <string,string> boosters = new Dictionary<string, string> ();
	public static Dictionary <string,string> leveRewards = new Dictionary<string, string> ();
	public static Dictionary<string, object> otherdata_Server = new Dictionary<string, object>();
}

[System.Serializable]
public class Score
{
    public string userid { get; set; }
    public string fbID { get; set; }
    public int score { get; set; }
    public string playername { get; set; }
	public int position { get; set; }

	public Sprite userImage{ get; set; }
}

public class FriendsOnMap
{
    public string fbID { get; set; }
    public int level { get; set; }

    public Sprite userImage { get; set; }
}
