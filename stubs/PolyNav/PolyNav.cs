// Small working replacement for the PolyNav plug-in: the agent, path nodes and heap that the game and
// its AStar use. The game has no obstacle map, so an agent's graph is its position and the goal.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PolyNav2D
{
    public interface IHeapItem<T> : IComparable<T>
    {
        int HeapIndex { get; set; }
    }

    public class PathNode : IHeapItem<PathNode>
    {
        public Vector2 pos;
        public List<int> links = new List<int>(); // indices into the node array
        public float gCost;
        public float hCost;
        public PathNode parent;
        public int HeapIndex { get; set; }

        public PathNode(Vector2 pos)
        {
            this.pos = pos;
        }

        // The cheaper total cost first, then the nearer to the goal.
        public int CompareTo(PathNode other)
        {
            int compare = (gCost + hCost).CompareTo(other.gCost + other.hCost);
            return compare != 0 ? compare : hCost.CompareTo(other.hCost);
        }
    }

    /// <summary>
    /// Binary min-heap: the first item is the least by CompareTo.
    /// </summary>
    public class Heap<T> where T : IHeapItem<T>
    {
        T[] items;
        public int Count { get; private set; }

        public Heap(int maxHeapSize)
        {
            items = new T[maxHeapSize];
        }

        public void Add(T item)
        {
            item.HeapIndex = Count;
            items[Count++] = item;
            SortUp(item);
        }

        public T RemoveFirst()
        {
            T first = items[0];
            items[0] = items[--Count];
            items[0].HeapIndex = 0;
            SortDown(items[0]);
            return first;
        }

        public void UpdateItem(T item)
        {
            SortUp(item);
        }

        public bool Contains(T item)
        {
            return item.HeapIndex < Count && EqualityComparer<T>.Default.Equals(items[item.HeapIndex], item);
        }

        void SortUp(T item)
        {
            while (item.HeapIndex > 0 && item.CompareTo(items[(item.HeapIndex - 1) / 2]) < 0)
            {
                Swap(item, items[(item.HeapIndex - 1) / 2]);
            }
        }

        void SortDown(T item)
        {
            while (true)
            {
                int child = item.HeapIndex * 2 + 1;
                if (child >= Count)
                {
                    return;
                }
                if (child + 1 < Count && items[child + 1].CompareTo(items[child]) < 0)
                {
                    child++;
                }
                if (items[child].CompareTo(item) >= 0)
                {
                    return;
                }
                Swap(item, items[child]);
            }
        }

        void Swap(T a, T b)
        {
            int index = a.HeapIndex;
            items[index] = b;
            items[b.HeapIndex] = a;
            a.HeapIndex = b.HeapIndex;
            b.HeapIndex = index;
        }
    }
}

/// <summary>
/// Plans a path with the game's AStar and follows it at a set speed, through the body's velocity where it has one.
/// </summary>
public class PolyNavAgent : MonoBehaviour
{
    public event Action OnDestinationReached;
    public event Action OnDestinationInvalid;
    const float speed = 3;
    const float reachedDistance = 0.1f;
    Vector2[] path;
    int next;

    public void SetDestination(Vector2 goal)
    {
        PolyNav2D.PathNode start = new PolyNav2D.PathNode(transform.position);
        PolyNav2D.PathNode end = new PolyNav2D.PathNode(goal);
        start.links.Add(1);
        end.links.Add(0);
        StartCoroutine(AStar.CalculatePath(start, end, new[] { start, end }, OnPathFound));
    }

    void OnPathFound(Vector2[] found, bool success)
    {
        if (!success)
        {
            Stop();
            OnDestinationInvalid?.Invoke();
            return;
        }
        path = found;
        next = 0;
    }

    public void Stop()
    {
        StopAllCoroutines(); // the searches under way
        path = null;
        Move(Vector2.zero);
    }

    void Update()
    {
        if (path == null)
        {
            return;
        }
        Vector2 position = transform.position;
        while (next < path.Length && Vector2.Distance(position, path[next]) <= reachedDistance)
        {
            next++;
        }
        if (next == path.Length)
        {
            Stop();
            OnDestinationReached?.Invoke();
            return;
        }
        Move((path[next] - position).normalized * speed);
    }

    void Move(Vector2 velocity)
    {
        Rigidbody2D rigid = GetComponent<Rigidbody2D>();
        if (rigid)
        {
            rigid.velocity = velocity;
        }
        else
        {
            transform.position += (Vector3)(velocity * Time.deltaTime);
        }
    }
}
