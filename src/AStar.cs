/*
 * Runs an A* search over a graph of PathNode objects, where each node's links are indexes into
 * allNodes, and reports the route as an array of positions. It runs as a coroutine: the whole
 * search completes in the first step, then it yields one frame and calls the callback. The
 * callback gets the path and true, or an empty array and false if the end node was never reached.
 * Search state (gCost, hCost, parent) is written onto the nodes themselves, and RetracePath reads
 * the parent chain afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PolyNav2D;

static class AStar {
    public static IEnumerator CalculatePath(PathNode startNode, PathNode endNode, PathNode[] allNodes, System.Action<Vector2[], bool> callback) {
        // Capacity allNodes.Length is enough because a node is added to the open set only when
        // absent from it, and closed nodes are skipped, so each node enters at most once.
        Heap<PathNode> openSet = new Heap<PathNode>(allNodes.Length);
        HashSet<PathNode> closedSet = new HashSet<PathNode>();
 
        bool success = false;

        openSet.Add(startNode);

        while (openSet.Count > 0) {
            PathNode curNode = openSet.RemoveFirst();

            closedSet.Add(curNode);

            if (curNode == endNode) {
                success = true;

                break;
            }
            
            foreach(PathNode node in curNode.links.Select(index => allNodes[index])) {
                if (closedSet.Contains(node)) {
                    continue;
                }

                float newMovementCost = curNode.gCost + GetDistance(curNode, node);

                // A node is updated either on its first discovery or when this route reaches it
                // more cheaply than its recorded gCost.
                if(newMovementCost < node.gCost || !openSet.Contains(node)) {
                    node.gCost = newMovementCost;
                    node.hCost = GetDistance(node, endNode);
                    node.parent = curNode;

                    if (!openSet.Contains(node)) {
                        openSet.Add(node);
                    }
                    // A cheaper route to an open node moves it up the heap.
                    openSet.UpdateItem(node);
                }
            }
        }

        yield return null;

        if (success) {
            callback(RetracePath(startNode, endNode), true);
        }
        else callback(new Vector2[0], false);
    }

    static Vector2[] RetracePath(PathNode startNode, PathNode endNode) {
        List<Vector2> path = new List<Vector2>();
        PathNode currentNode = endNode;

        // Follows parent links back from the end. For start A, then B, then end C, it collects C
        // and B, adds A, and reverses the list to give A, B, C.
        while (currentNode != startNode) {
            path.Add(currentNode.pos);
            currentNode = currentNode.parent;
        }

        path.Add(startNode.pos);

        path.Reverse();

        return path.ToArray();
    }

    static float GetDistance(PathNode a, PathNode b) {
        // Straight-line distance serves both as the step cost between linked nodes and as the
        // heuristic towards the end node.
        return (a.pos - b.pos).magnitude;
    }
}
