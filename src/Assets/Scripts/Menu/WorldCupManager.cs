/*
 * Simulates an eight-team cup. Teams are shuffled into two groups of four, each group plays six
 * round-robin matches over three rounds, the top two of each group cross into semi-finals, and the
 * two semi winners meet in a final. The player's results come in through the static
 * playerMatch_WinningTeam, while the other matches resolved in code are decided by Random.Range(0,
 * 2). PlayNext advances one stage: PlayGroupRound writes results, UpdatePointsTable rebuilds
 * standings and fixtures, and the state is written to PlayerPrefs, which LoadData reads back and
 * DeleteData clears. currentGroupRound counts completed stages: 0 before play, 1–3 after the group
 * rounds and 4 after the semi-finals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using RGSK;

using GoogleMobileAds.Api;


public class WorldCupManager : MonoBehaviour
{
    public TeamPanel[] groupTableA;
    public TeamPanel[] groupTableB;

    public Match[] groupAMatches;
    public Match[] groupBMatches;

    /// <summary>
    /// 0 when the player's team was dealt into group A, 1 for group B. It is set in
    /// InitTeamsToGroups.
    /// </summary>
    public int playerTeamInGroup;
    public int currentGroupRound;

    /// <summary>
    /// The player's next fixture in their own group, plus the first next-round fixture of the other
    /// group. Both are filled by calculateNextMatch.
    /// </summary>
    public Match nextMatchA;
    public Match nextMatchB;
    public Match semiFinalMatchA;
    public Match semiFinalMatchB;
    public Match finalMatch;
    /// <summary>
    /// 0 when the player is in semi-final A, 1 for semi-final B and -1 when not through.
    /// PlayGroupRound(4) uses it to decide which semi takes the player's result.
    /// </summary>
    public int teamInSemiFinal = -1;
    /// <summary>
    /// 1 when the player's team won a semi-final, otherwise 0.
    /// </summary>
    public int teamInFinal;
    public bool isFinal;

    public static DataManager.Team playerTeam = DataManager.Team.ABC;

    private static WorldCupManager instance;
    public WorldCupTablePanel worldCupTablePanel;

    /// <summary>
    /// Static, so both values can be set before this scene's manager starts. Start reads
    /// loadNextRound to decide whether to advance a stage.
    /// </summary>
    public static bool loadNextRound = false;
    public static DataManager.Team playerMatch_WinningTeam;

    public WorldCupCompletePanel worldCupCompletePanel;

    public static WorldCupManager getInstance()
    {
        return instance;
    }

    /// <summary>
    /// One standings row. wins, losses, played and points are rebuilt by UpdatePointsTable, and
    /// flagImage is looked up again from team when loading.
    /// </summary>
    public struct TeamPanel
    {
        public Sprite flagImage;
        public DataManager.Team team;
        public string teamName;
        public int wins;
        public int losses;
        public int played;
        public int points;
    }

    /// <summary>
    /// winnerTeam stays at the enum's default until PlayGroupRound fills it.
    /// </summary>
    public struct Match
    {
        public DataManager.Team teamA;
        public DataManager.Team teamB;
        public DataManager.Team winnerTeam;
    }

    /// <summary>
    /// The loops are fixed at 4 rows and 6 matches per group, so the arrays must be at least that
    /// long. The player's team is saved by name and restored with getTeamByName.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("IsWorldCupInProgress", 1);
        PlayerPrefs.SetString("PlayerTeam", DataManager.getTeamName(playerTeam));
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetString("GroupTableA_Position_" + i, JsonUtility.ToJson(groupTableA[i]));
            PlayerPrefs.SetString("GroupTableB_Position_" + i, JsonUtility.ToJson(groupTableB[i]));
        }
        for (int i = 0; i < 6; i++)
        {
            PlayerPrefs.SetString("GroupAMatches_Position_" + i, JsonUtility.ToJson(groupAMatches[i]));
            PlayerPrefs.SetString("GroupBMatches_Position_" + i, JsonUtility.ToJson(groupBMatches[i]));

        }

        PlayerPrefs.SetInt("PlayerTeamInGroup", playerTeamInGroup);
        PlayerPrefs.SetInt("CurrentGroupRound", currentGroupRound);
        PlayerPrefs.SetString("GroupA_NextMatch", JsonUtility.ToJson(nextMatchA));
        PlayerPrefs.SetString("GroupB_NextMatch", JsonUtility.ToJson(nextMatchB));
        PlayerPrefs.SetString("SemiFinal_MatchA", JsonUtility.ToJson(semiFinalMatchA));
        PlayerPrefs.SetString("SemiFinal_MatchB", JsonUtility.ToJson(semiFinalMatchB));
        PlayerPrefs.SetString("Final_Match", JsonUtility.ToJson(finalMatch));
        PlayerPrefs.SetInt("TeamInSemiFinal", teamInSemiFinal);
        PlayerPrefs.SetInt("TeamInFinal", teamInFinal);

    }

    /// <summary>
    /// Replaces the arrays with new ones of the fixed sizes before filling them. flagImage is set
    /// from DataManager after parsing, so the sprite does not depend on the JSON.
    /// IsWorldCupInProgress is not checked here.
    /// </summary>
    public void LoadData()
    {
        groupTableA = new TeamPanel[4];
        groupTableB = new TeamPanel[4];
        groupAMatches = new Match[6];
        groupBMatches = new Match[6];
        playerTeam = DataManager.getTeamByName(PlayerPrefs.GetString("PlayerTeam"));
        for (int i = 0; i < 4; i++)
        {
            groupTableA[i] = JsonUtility.FromJson<TeamPanel>(PlayerPrefs.GetString("GroupTableA_Position_" + i));
            groupTableB[i] = JsonUtility.FromJson<TeamPanel>(PlayerPrefs.GetString("GroupTableB_Position_" + i));
            groupTableA[i].flagImage = DataManager.getTeamFlag(groupTableA[i].team);
            groupTableB[i].flagImage = DataManager.getTeamFlag(groupTableB[i].team);
        }
        for (int i = 0; i < 6; i++)
        {
            groupAMatches[i] = JsonUtility.FromJson<Match>(PlayerPrefs.GetString("GroupAMatches_Position_" + i));
            groupBMatches[i] = JsonUtility.FromJson<Match>(PlayerPrefs.GetString("GroupBMatches_Position_" + i));
        }

        playerTeamInGroup = PlayerPrefs.GetInt("PlayerTeamInGroup");
        currentGroupRound = PlayerPrefs.GetInt("CurrentGroupRound");
        nextMatchA = JsonUtility.FromJson<Match>(PlayerPrefs.GetString("GroupA_NextMatch"));
        nextMatchB = JsonUtility.FromJson<Match>(PlayerPrefs.GetString("GroupB_NextMatch"));
        semiFinalMatchA = JsonUtility.FromJson<Match>(PlayerPrefs.GetString("SemiFinal_MatchA"));
        semiFinalMatchB = JsonUtility.FromJson<Match>(PlayerPrefs.GetString("SemiFinal_MatchB"));
        finalMatch = JsonUtility.FromJson<Match>(PlayerPrefs.GetString("Final_Match"));
        teamInSemiFinal = PlayerPrefs.GetInt("TeamInSemiFinal");
        teamInFinal = PlayerPrefs.GetInt("TeamInFinal");
    }

    /// <summary>
    /// Removes each key that SaveData writes, including the in-progress flag. It is static so it
    /// can run without an instance.
    /// </summary>
    public static void DeleteData()
    {
        PlayerPrefs.DeleteKey("IsWorldCupInProgress");
        PlayerPrefs.DeleteKey("PlayerTeam");
        PlayerPrefs.DeleteKey("PlayerTeamInGroup");
        PlayerPrefs.DeleteKey("CurrentGroupRound");
        PlayerPrefs.DeleteKey("GroupA_NextMatch");
        PlayerPrefs.DeleteKey("GroupB_NextMatch");
        PlayerPrefs.DeleteKey("SemiFinal_MatchA");
        PlayerPrefs.DeleteKey("SemiFinal_MatchB");
        PlayerPrefs.DeleteKey("Final_Match");
        PlayerPrefs.DeleteKey("TeamInSemiFinal");
        PlayerPrefs.DeleteKey("TeamInFinal");
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.DeleteKey("GroupTableA_Position_" + i);
            PlayerPrefs.DeleteKey("GroupTableB_Position_" + i);
        }
        for (int i = 0; i < 6; i++)
        {
            PlayerPrefs.DeleteKey("GroupAMatches_Position_" + i);
            PlayerPrefs.DeleteKey("GroupBMatches_Position_" + i);
        }
    }

    void Start()
    {
        Resources.UnloadUnusedAssets();

        System.GC.Collect();

        if (instance)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;

        // Only the round counter is read from PlayerPrefs in this method.
        currentGroupRound = PlayerPrefs.GetInt("CurrentGroupRound");
        print("Current group round " + currentGroupRound);
        // A stored count of 4 means the semi-finals were already resolved. With loadNextRound set,
        // the result just played is treated as the final and the cup is closed instead of
        // advanced.
        if (currentGroupRound >= 4 && loadNextRound)
        {
            worldCupTablePanel.Disable(0);

            // Resetting the stored counter to 0 keeps a later Start from taking this branch again
            // through this value.
            PlayerPrefs.SetInt("CurrentGroupRound", 0);

            if (playerMatch_WinningTeam == playerTeam)
            {

                worldCupCompletePanel.init("You Won the World Cup!");
                AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.worldcupWin.text);
                AudioManager.PlaySound_TitleMusic();

                //Add Achievements
                DataManager.totalWins_WorldCupMode++;
                DataManager.SaveAchievementCounters();
                // Checks run from the 10-win achievement down to the 1-win one, and each is
                // skipped if already complete. On the 5th cup win, 24 and 23 (if still open)
                // complete, but 25 does not.
                if (!AchievementsManager.gameAchievements[25].status)
                    if (DataManager.totalWins_WorldCupMode >= 10)
                        AchievementsManager.getInstance().AchievementComplete(25);
                if (!AchievementsManager.gameAchievements[24].status)
                    if (DataManager.totalWins_WorldCupMode >= 5)
                        AchievementsManager.getInstance().AchievementComplete(24);
                if (!AchievementsManager.gameAchievements[23].status)
                    if (DataManager.totalWins_WorldCupMode >= 1)
                        AchievementsManager.getInstance().AchievementComplete(23);
            }
            else
            {
                worldCupCompletePanel.init("You Lost the World Cup!");
            }
            worldCupCompletePanel.Enable(0.2f);


        }
        else
        {

            worldCupTablePanel.init();
            worldCupTablePanel.Enable(0.3f);
            // Advancing runs before UpdateAll, so the panel shows the new results. Clearing the
            // flag stops a later Start from advancing again unless it is set anew.
            if (loadNextRound)
            {
                getInstance().PlayNext();

                loadNextRound = false;
            }
            worldCupTablePanel.UpdateAll();
        }


    }



    /// <summary>
    /// Builds rows for team numbers 0–7, shuffles them, and deals the first four to group A and the
    /// rest to group B. If playerTeam is not among them, playerTeamInGroup keeps its previous
    /// value.
    /// </summary>
    public void InitTeamsToGroups()
    {
        playerTeam = DataManager.getPlayerTeam();
        TeamPanel[] teams = new TeamPanel[8];
        groupTableA = new TeamPanel[4];
        groupTableB = new TeamPanel[4];
        for (int i = 0; i < 8; i++)
        {
            teams[i] = new TeamPanel();
            teams[i].flagImage = DataManager.getTeamFlag(DataManager.getTeamByNumber(i));
            teams[i].team = DataManager.getTeamByNumber(i);
            teams[i].teamName = DataManager.getTeamName(DataManager.getTeamByNumber(i));
            teams[i].wins = 0;
            teams[i].losses = 0;
            teams[i].played = 0;
            teams[i].points = 0;
        }
        teams = shuffle(teams);
        for (int i = 0; i < 8; i++)
        {
            if (i < 4)
            {
                groupTableA[i] = teams[i];
                if (groupTableA[i].team == playerTeam)
                {
                    playerTeamInGroup = 0;
                }
            }
            else
            {
                groupTableB[i - 4] = teams[i];
                if (groupTableB[i - 4].team == playerTeam)
                {
                    playerTeamInGroup = 1;
                }
            }

        }

    }



    public void InitGroupMatches()
    {

        // Row pairs per round are (0,1),(2,3), then (0,3),(1,2), then (1,3),(0,2). Each pairing of
        // the four rows appears once, and every team plays once per round. This must run after
        // InitTeamsToGroups. Teams are copied by value, so later sorting of the tables does not
        // change the fixtures.
        int[] teamA = { 0, 2, 0, 1, 1, 0 };
        int[] teamB = { 1, 3, 3, 2, 3, 2 };

        groupAMatches = new Match[6];
        groupBMatches = new Match[6];
        for (int i = 0; i < 6; i++)
        {
            groupAMatches[i] = new Match();
            groupAMatches[i].teamA = groupTableA[teamA[i]].team;
            groupAMatches[i].teamB = groupTableA[teamB[i]].team;
            groupBMatches[i] = new Match();
            groupBMatches[i].teamA = groupTableB[teamA[i]].team;
            groupBMatches[i].teamB = groupTableB[teamB[i]].team;
        }
        // Knockout fixtures are reset to defaults, clearing teams and winners from any earlier
        // cup.
        semiFinalMatchA = new Match();
        semiFinalMatchB = new Match();
        finalMatch = new Match();
    }

    public void calculateNextMatch()
    {
        int closestMatchDown = 0, closestMatchUp = 1;

        // Completed rounds select the coming round's matches: 0 gives matches 0–1, 1 gives 2–3 and
        // 2 gives 4–5. Any other value leaves the range at 0–1.
        if (currentGroupRound == 0) { closestMatchDown = 0; closestMatchUp = 1; }
        else if (currentGroupRound == 1) { closestMatchDown = 2; closestMatchUp = 3; }
        else if (currentGroupRound == 2) { closestMatchDown = 4; closestMatchUp = 5; }

        if (playerTeamInGroup == 0)
        {


            // Of the two matches in range, the one containing the player becomes that group's next
            // fixture.
            for (int i = closestMatchDown; i <= closestMatchUp; i++)
            {


                if ((groupAMatches[i].teamA == playerTeam) || (groupAMatches[i].teamB == playerTeam))
                {
                    nextMatchA = groupAMatches[i];
                }


            }
            // For the other group, the first match of the coming round is taken; after round 1
            // that is index 2. From round 3 the index passes 5 and nextMatchB is left unchanged.
            int indexCount = (currentGroupRound) * 2;
            if (indexCount > 5)
            {
                indexCount = 5;
            }
            else
            {
                nextMatchB = groupBMatches[indexCount];
            }
        }
        else
        {

            for (int i = closestMatchDown; i <= closestMatchUp; i++)
            {


                if ((groupBMatches[i].teamA == playerTeam) || (groupBMatches[i].teamB == playerTeam))
                {
                    nextMatchB = groupBMatches[i];
                }

            }
            // Same rule with the groups swapped: nextMatchA is taken from group A only while the
            // index is at most 5.
            int indexCount = (currentGroupRound) * 2;
            if (indexCount <= 5)
            {
                nextMatchA = groupAMatches[indexCount];
            }



        }
    }

    public void PlayNext()
    {
        // Results must be written before UpdatePointsTable counts them, and SaveData runs last so
        // the stored state includes the new standings.
        PlayGroupRound(currentGroupRound + 1);
        UpdatePointsTable();
        SaveData();
    }

    public void PlayGroupRound(int roundNo)
    {
        int closestMatchDown = 0, closestMatchUp = 1;
        // Stored before resolving, so UpdatePointsTable and calculateNextMatch see the round just
        // played.
        currentGroupRound = roundNo;
        if (roundNo == 1) { closestMatchDown = 0; closestMatchUp = 1; }
        else if (roundNo == 2) { closestMatchDown = 2; closestMatchUp = 3; }
        else if (roundNo == 3) { closestMatchDown = 4; closestMatchUp = 5; }
        else if (roundNo == 4)
        {
            // Round 4 resolves only the semi-finals and skips the group loop. The player's semi
            // takes playerMatch_WinningTeam and the other is a 50/50 pick, since Random.Range(0,
            // 2) returns 0 or 1. With teamInSemiFinal at -1, neither winner is set.
            if (teamInSemiFinal == 0)
            {
                semiFinalMatchA.winnerTeam = playerMatch_WinningTeam;
                semiFinalMatchB.winnerTeam = Random.Range(0, 2) == 0 ? semiFinalMatchB.teamA : semiFinalMatchB.teamB;
            }
            else if (teamInSemiFinal == 1)
            {
                semiFinalMatchA.winnerTeam = Random.Range(0, 2) == 0 ? semiFinalMatchA.teamA : semiFinalMatchA.teamB;
                semiFinalMatchB.winnerTeam = playerMatch_WinningTeam;
            }

            return;
        }

        for (int i = closestMatchDown; i <= closestMatchUp; i++)
        {
            // A match without the player gets a random winner. The paired check below gives the
            // player's match the outside result, so each match in range gets exactly one winner.
            if ((groupAMatches[i].teamA != playerTeam) && (groupAMatches[i].teamB != playerTeam))
            {
                if (Random.Range(0, 2) == 0)
                {
                    groupAMatches[i].winnerTeam = groupAMatches[i].teamA;
                }
                else
                {
                    groupAMatches[i].winnerTeam = groupAMatches[i].teamB;
                }


            }

            if ((groupAMatches[i].teamA == playerTeam) || (groupAMatches[i].teamB == playerTeam))
            {
                groupAMatches[i].winnerTeam = playerMatch_WinningTeam;
            }
            if ((groupBMatches[i].teamA != playerTeam) && (groupBMatches[i].teamB != playerTeam))
            {
                if (Random.Range(0, 2) == 0)
                {
                    groupBMatches[i].winnerTeam = groupBMatches[i].teamA;
                }
                else
                {
                    groupBMatches[i].winnerTeam = groupBMatches[i].teamB;
                }
            }

            if ((groupBMatches[i].teamA == playerTeam) || (groupBMatches[i].teamB == playerTeam))
            {
                groupBMatches[i].winnerTeam = playerMatch_WinningTeam;
            }

        }

    }

    public void UpdatePointsTable()
    {
        int closestMatchDown = 0, closestMatchUp = 1;

        if (currentGroupRound == 1) { closestMatchDown = 0; closestMatchUp = 1; }
        else if (currentGroupRound == 2) { closestMatchDown = 2; closestMatchUp = 3; }
        else if (currentGroupRound == 3) { closestMatchDown = 4; closestMatchUp = 5; }

        // Only this round's winners are added, so wins is cumulative and this must run once per
        // round; a second call for the same round would count those wins again. The guard skips
        // the loop after the semi-finals.
        for (int i = closestMatchDown; i <= closestMatchUp && currentGroupRound <= 3; i++)
        {
            // Both tables are walked with groupTableA.Length, which relies on both groups holding
            // 4 rows.
            for (int j = 0; j < groupTableA.Length; j++)
            {
                if (groupTableA[j].team == groupAMatches[i].winnerTeam)
                {
                    groupTableA[j].wins++;
                }
                if (groupTableB[j].team == groupBMatches[i].winnerTeam)
                {
                    groupTableB[j].wins++;
                }
            }

        }

        // Example: after round 2, a team with 1 win gets played 2, losses 1 and points 2.
        for (int i = 0; i < groupTableA.Length && currentGroupRound <= 3; i++)
        {
            groupTableA[i].played = currentGroupRound;
            groupTableB[i].played = currentGroupRound;
            groupTableA[i].losses = groupTableA[i].played - groupTableA[i].wins;
            groupTableB[i].losses = groupTableB[i].played - groupTableB[i].wins;
            groupTableA[i].points = groupTableA[i].wins * 2;
            groupTableB[i].points = groupTableB[i].wins * 2;
        }

        // Sorts by points, highest first. Array.Sort is not stable, so teams level on points can
        // swap order between calls, which changes who is first or second for AssignSemiFinals.
        System.Array.Sort(groupTableA, (x, y) => y.points.CompareTo(x.points));
        System.Array.Sort(groupTableB, (x, y) => y.points.CompareTo(x.points));

        calculateNextMatch();

        worldCupTablePanel.UpdateGroupA();
        worldCupTablePanel.UpdateGroupB();

        // Round 3 closes the groups and sets the semis, and round 4 sets the final. Both cases
        // save at once.
        if (currentGroupRound >= 3)
        {
            if (currentGroupRound == 3)
            {
                AssignSemiFinals();
                worldCupTablePanel.UpdateSemiFinalsTable();
            }
            if (currentGroupRound >= 4)
            {
                AssignFinals();
                worldCupTablePanel.UpdateFinalsTable();
            }
            SaveData();
        }
        else
        {
            AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.enterWorldCup_NoTTS.text);
        }
    }

    void AssignSemiFinals()
    {
        AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.worldCupSemi.text);
        AudioManager.PlaySound_TitleMusic();
        // Cross-over pairing on the sorted tables: A1 v B2 and B1 v A2.
        semiFinalMatchA.teamA = groupTableA[0].team;
        semiFinalMatchA.teamB = groupTableB[1].team;
        semiFinalMatchB.teamA = groupTableB[0].team;
        semiFinalMatchB.teamB = groupTableA[1].team;

        print(semiFinalMatchA.teamA + " " + semiFinalMatchA.teamB + " " + semiFinalMatchB.teamA + " " + semiFinalMatchB.teamB);


        // Records which semi holds the player: 0 for A, 1 for B, and -1 if the player finished
        // outside their group's top two.
        if ((groupTableA[0].team == playerTeam) || (groupTableB[1].team == playerTeam))
        {
            teamInSemiFinal = 0;
        }
        else if ((groupTableA[1].team == playerTeam) || (groupTableB[0].team == playerTeam))
        {
            teamInSemiFinal = 1;
        }
        else
        {
            teamInSemiFinal = -1;
        }
        // The player missed the semi-finals, so the cup ends here with the loss panel.
        if ((semiFinalMatchA.teamA != playerTeam) && (semiFinalMatchA.teamB != playerTeam) && (semiFinalMatchB.teamA != playerTeam) && (semiFinalMatchB.teamB != playerTeam))
        {
            worldCupTablePanel.Disable(0);
            worldCupCompletePanel.init("You Lost the World Cup!");
            worldCupCompletePanel.Enable(0.2f);
        }
    }
    void AssignFinals()
    {
        AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.worldCupFinal.text);
        AudioManager.PlaySound_TitleMusic();
        finalMatch.teamA = semiFinalMatchA.winnerTeam;
        finalMatch.teamB = semiFinalMatchB.winnerTeam;

        print("0" + finalMatch.teamA + " " + finalMatch.teamB);
        // teamInFinal is 1 when either semi winner is the player, otherwise 0. If neither final
        // slot holds the player, the loss panel is shown.
        if ((semiFinalMatchA.winnerTeam == playerTeam) || (semiFinalMatchB.winnerTeam == playerTeam))
        {
            teamInFinal = 1;
        }
        else
        {
            teamInFinal = 0;
        }
        if ((finalMatch.teamA != playerTeam) && (finalMatch.teamB != playerTeam))
        {
            worldCupTablePanel.Disable(0);
            worldCupCompletePanel.init("You Lost the World Cup!");
            worldCupCompletePanel.Enable(0.2f);
        }
    }




    private TeamPanel[] shuffle(TeamPanel[] teamPanels)
    {
        // Fisher–Yates in place: each position i swaps with a random index from i to Length-1,
        // since the integer Random.Range excludes its max. The same array is returned.
        for (var i = 0; i < teamPanels.Length; i++)
        {
            var tmp = teamPanels[i];
            var r = Random.Range(i, teamPanels.Length);
            teamPanels[i] = teamPanels[r];
            teamPanels[r] = tmp;
        }
        return teamPanels;
    }

    public void WorldCupEnds()
    {

    }
}
