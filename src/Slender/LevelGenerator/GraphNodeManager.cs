/*
 * Thins the scene's node graph at start by removing random edges while keeping it connected. Edges
 * are rebuilt from every GraphNode's links as undirected pairs, shuffled, and tried in turn. An
 * edge is cut only when both ends have more than two links, and it is restored if a breadth-first
 * search no longer reaches every node. edgesToRemove caps the number of attempts, and a negative
 * value tries every edge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Slender.LevelGenerator
{
    public class GraphNodeManager : MonoBehaviour
    {
        public List<GraphEdge> EdgesList;

        [HideInInspector]
        public int DoorCount;

        [HideInInspector]
        public int MaxDoorCount;

        public int edgesToRemove = -1;

        public event Action onRandomGraphGenerated;

        private void BuildEdgesList()
        {
            EdgesList = new List<GraphEdge>();
            var graphNodes = FindObjectsOfType<GraphNode>().ToList();
            foreach (var graphNode in graphNodes)
            {
                GraphNode node1 = graphNode;
                if (node1 == null || node1.LinkedNodes == null)
                    continue;
                // Skips null links and pairs already recorded in either direction, so each
                // undirected edge appears only once.
                foreach (var graphNode1 in graphNode.LinkedNodes.Where(linkedNode => linkedNode != null && EdgesList.FirstOrDefault(edge => (edge.Vertice1 == node1 && edge.Vertice2 == linkedNode) || (edge.Vertice1 == linkedNode && edge.Vertice2 == node1)) == null))
                {
                    EdgesList.Add(new GraphEdge{Vertice1 = graphNode, Vertice2 = graphNode1});
                }
            }
        }

        void GenerateRandomGraph(int edges = -1)
        {
            var edgesCount = edges;

            BuildEdgesList();

            // The stash is the same list object as EdgesList, so EdgesList is emptied as edges are
            // processed.
            var edgesStash = EdgesList;
            Shuffle(ref edgesStash);
            while (edgesStash.Count > 0)
            {
                if (edgesCount == 0)
                    break;

                var edge = edgesStash.FirstOrDefault();

                // Requiring more than two links at both ends means no node drops below two links
                // after a cut.
                if (edge != null && edge.Vertice1.LinkedNodes.Count > 2 && edge.Vertice2.LinkedNodes.Count > 2)
                {
                    edge.Vertice1.RemoveLink(edge.Vertice2, true);
                    if (!CheckGraphConnectivity())
                        edge.Vertice1.AddLink(edge.Vertice2, true);
                    // The counter drops for each attempted cut, whether it is kept or restored,
                    // and never drops for negative input, so -1 lets every edge be tried.
                    if(edgesCount > 0)
                        edgesCount--;
                }
                edgesStash.Remove(edge);
            }

            if (onRandomGraphGenerated != null)
                onRandomGraphGenerated();
        }

        /// <summary>
        /// Breadth-first search from an arbitrary node. Nodes leave the stash when they are queued,
        /// so each is enqueued once, and the graph is connected exactly when the stash ends up
        /// empty.
        /// </summary>
        public bool CheckGraphConnectivity()
        {
            var nodesStash = FindObjectsOfType<GraphNode>().ToList();
            var queue = new List<GraphNode>();
            var visitedStash = new List<GraphNode>();
            var first = nodesStash.FirstOrDefault();
            nodesStash.Remove(first);
            queue.Add(first);
            while (queue.Count > 0)
            {
                first = queue.FirstOrDefault();
                queue.Remove(first);
                visitedStash.Add(first);
                // With no nodes in the scene, first is null; this guard lets the loop end, and the
                // method returns true.
                if (first == null)
                    continue;
                var linkedNodes = new List<GraphNode>();
                foreach (var linkedNode in first.LinkedNodes.Where(graphNode => nodesStash.Contains(graphNode)))
                {
                    linkedNodes.Add(linkedNode);
                    queue.Add(linkedNode);
                }
                foreach (var linkedNode in linkedNodes)
                {
                    nodesStash.Remove(linkedNode);
                }
            }

            return nodesStash.Count == 0;
        }

        public void RemoveEmptyFields()
        {
            var graphNodes = FindObjectsOfType<GraphNode>();
            foreach (var graphNode in graphNodes)
            {
                graphNode.LinkedNodes.RemoveAll(graphNode1 => graphNode1 == null);
            }
        }

        private void OnDrawGizmos()
        {
            // Runs one pass of the coroutine body at once, rebuilding the edge list on every gizmo
            // draw without any wait.
            RefreshEdges().MoveNext();

            foreach (var edge in EdgesList)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawLine(edge.Vertice1.transform.position, edge.Vertice2.transform.position);
            }
        }

        IEnumerator RefreshEdges()
        {
            while (true)
            {
                BuildEdgesList();
                yield return new WaitForSeconds(1f);
            }
            
        }
	
        // Use this for initialization
        void Start ()
        {
            GenerateRandomGraph(edgesToRemove);
        }

        public static void Shuffle<T>(ref List<T> list)
        {
            System.Random rnd = new System.Random();
            int n = list.Count;
            while (n > 1)
            {
                n--;
                // Fisher–Yates shuffle: k is drawn from 0 to n, so each position is swapped with a
                // random element not yet placed.
                int k = rnd.Next(n+1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }   

    }
}
