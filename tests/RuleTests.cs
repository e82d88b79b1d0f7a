/*
 * Checks game rules on their own: rank names against saved star totals, AStar.CalculatePath on
 * hand-built graphs, and skin unlocks. Search drains the path coroutine in a single loop and
 * captures the result its callback reports.
 */
using System.Collections;
using PolyNav2D;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: rank thresholds, AStar and the skin unlocks.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void RankThresholds()
    {
        string[] ranks = Scene.ranks;
        // needs[i] is the star total that reaches ranks[i]. For i = 1, 199 stars gives ranks[0],
        // and adding one star gives ranks[1].
        int[] needs = { 0, 200, 400, 700, 1200, 1800, 2500, 3500, 5000, 7000, 10000, 25000 };
        for (int i = 1; i < ranks.Length; i++)
        {
            PlayerPrefs.SetInt("star", needs[i] - 1);
            Assert.Equal(ranks[i - 1], Tool.GetDataString());
            Tool.SetDataInt(1);
            Assert.Equal(ranks[i], Tool.GetDataString());
        }
    }

    static (string, bool) Search(PathNode[] nodes, int end)
    {
        (string, bool) result = (null, false);
        // The path points are joined with spaces. If the callback never fires, the result stays
        // (null, false).
        IEnumerator search = AStar.CalculatePath(nodes[0], nodes[end], nodes, (path, found) => result = (string.Join(" ", path), found));
        while (search.MoveNext())
        {
        }
        return result;
    }

    [Fact]
    public void AStarFindsTheShortestPathOrFails()
    {
        // 0 → 3 through 1 (short) or 2 (long way round); 4 is linked to nothing.
        Vector2[] at = { new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, -5), new Vector2(2, 0), new Vector2(9, 9) };
        PathNode[] nodes = System.Array.ConvertAll(at, p => new PathNode(p));
        (nodes[0].links, nodes[1].links, nodes[2].links, nodes[3].links) = (new() { 2, 1 }, new() { 0, 3 }, new() { 0, 3 }, new() { 1, 2 });
        Assert.Equal(("(0.00, 0.00) (1.00, 1.00) (2.00, 0.00)", true), Search(nodes, 3));
        // These fresh nodes have no links, so node 4 cannot be reached and the result is an empty
        // path with false.
        Assert.Equal(("", false), Search(System.Array.ConvertAll(at, p => new PathNode(p)), 4));
        // 4 is opened through 3 first; the cheaper way through 2 and 1 is found while it is still open.
        at = new[] { new Vector2(0, 0), new Vector2(-2, 0), new Vector2(-2, 2), new Vector2(1, -3), new Vector2(0, 1), new Vector2(6, 0) };
        nodes = System.Array.ConvertAll(at, p => new PathNode(p));
        (nodes[0].links, nodes[1].links, nodes[2].links, nodes[3].links, nodes[4].links) = (new() { 2, 3 }, new() { 2, 3, 4 }, new() { 0, 1 }, new() { 0, 1, 4 }, new() { 1, 3, 5 });
        // Going 0-3-4 costs 3.16 + 4.12 = 7.28, while 0-2-1-4 costs 2.83 + 2 + 2.24 = 7.07, so the
        // longer chain of nodes wins.
        Assert.Equal(("(0.00, 0.00) (-2.00, 2.00) (-2.00, 0.00) (0.00, 1.00) (6.00, 0.00)", true), Search(nodes, 5));
    }

    [Fact]
    public void SkinsUnlockByRankOrWins()
    {
        // Red is unlocked from the start. Blue needs 400 stars, so it opens only after the extra
        // star.
        Assert.Equal(1, Tool.GetSkin(Skin.Red));
        Tool.SetDataInt(399);
        Assert.Equal(0, Tool.GetSkin(Skin.Blue));
        Tool.SetDataInt(1);
        Assert.Equal(1, Tool.GetSkin(Skin.Blue));
        Assert.Equal(0, Tool.GetSkin(Skin.Cyan));
        // At 10400 stars orange is unlocked, but purple is not unlocked by stars at all. It only
        // opens through SetSkin.
        Tool.SetDataInt(10000);
        Assert.Equal(1, Tool.GetSkin(Skin.Orange));
        Assert.Equal(0, Tool.GetSkin(Skin.Purple));
        Tool.SetSkin(Skin.Purple);
        Assert.Equal(1, Tool.GetSkin(Skin.Purple));
    }
}
