/*
 * Keeps a fixed-length leaderboard of text bars, built from a template row, in step with the
 * players held by the PlayerSpawner. Each physics step it ranks players by total score, writes
 * their lines and quit markers, outlines the local player's row, and counts living players. When
 * one player remains alive, it fires the top-ranked player's win event once and freezes the board.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardPanel : MonoBehaviour
{
  public Color Leader;
  public Transform container;
  public GameObject prototype;
  private List<(Text,GameObject)> ActiveBars=new List<(Text, GameObject)>();
  List<Outline> lines=new List<Outline>();

    public PlayerSpawner ps;
  int place=5;
    private string ScoreLine="#{0} {1} : {2}";
    private bool StartedEndSequence;
    List<Player> playersRanked = new List<Player>();

    private int leaderboardlenght;
    public int livingPlayers;

    private void Awake()
  {
    leaderboardlenght = Settings.UI.LEADERBOARDLENGHT;
    // The container's first child serves as the row template; it is hidden so that only the
    // instantiated copies show.
    prototype = this.container.GetChild(0).gameObject;
    prototype.SetActive(false);
    for (int x = 0; x < leaderboardlenght; x++)
    {
      var box =this.InstantiatePrototype<Text>(prototype);
      // Each text sits inside a row whose Outline marks the local player's place and whose second
      // child is the quit marker; the first row takes the Leader colour.
      this.lines.Add(box.transform.parent.GetComponent<Outline>());
     if(x==0)
        box.color=this.Leader;
     this.ActiveBars.Add((box,box.transform.parent.GetChild(1).gameObject));
    }
  }
    /// <summary>
    /// Enables only the outline at the given index; a rank of -1 from IndexOf, or one past the row
    /// count, turns every outline off. It does nothing when the rank is unchanged.
    /// </summary>
    void SetPlacement(int rank)
  {
    if (place != rank)
    {
            for (int x = 0; x < this.lines.Count; x++)
            {
                this.lines[x].enabled = rank == x;
            }
            place = rank;
        }
  }

    private void FixedUpdate()
    {
        if (StartedEndSequence) return;
        playersRanked.Clear();

        // Negating the score sorts highest first: scores 40, 90, 10 rank as 90, 40, 10.
        playersRanked.AddRange(ps.players.OrderBy(item=>-item.GetTotalScore()));
        livingPlayers= playersRanked.Count(item => item.IsAlive);
        // Rows are only written for players that exist, so with fewer players than rows the extra
        // rows keep their earlier text.
        for (int x = 0; x < ActiveBars.Count && x < playersRanked.Count; x++)
        {
            var item = playersRanked[x];
            ActiveBars[x].Item1.text=string.Format(ScoreLine,x+1,item.playerName,item.GetTotalScore() );
            ActiveBars[x].Item2.SetActive(item.HasQuit);
        }
       SetPlacement(playersRanked.IndexOf(ps.GetPlayer));
        if (livingPlayers == 1)
        {
            // Once the flag is set, later physics steps return early, so the win event fires only
            // once.
            playersRanked[0].OnWin?.Invoke();
            StartedEndSequence = true;
        }
    }

    internal float GetRank(Player playerDetails)
    {
        // Zero-based rank from the last ranking pass, returned as a float; a player missing from
        // the list gives -1.
        return playersRanked.IndexOf(playerDetails);
    }
}
