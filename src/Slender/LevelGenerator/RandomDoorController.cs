/*
 * Shows or hides a door once the level generator has built its random graph, depending on whether
 * the door's two nodes ended up linked. Each door adds itself to the manager's MaxDoorCount in
 * Awake and to DoorCount when the graph event fires. The last door to respond rescans the
 * pathfinding graph and generates items, after every door has pruned its cut points.
 */
namespace Slender.LevelGenerator
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    
    public class RandomDoorController : MonoBehaviour
    {
        public GraphNode Node1;
        public GraphNode Node2;

        public WayPoint[] CuttedWaypoints;
        public ItemPoint[] CuttedItemPoints;

        [HideInInspector]
        public GraphNodeManager GNManager;

        /// <summary>
        /// Visible shows the door when its nodes are unlinked and hides it when linked; Invisible
        /// does the reverse.
        /// </summary>
        public EDoorDeletedThen DoorClosedThen;

        private Action _onGraphGenerated;

        public void Bind(GraphNode node1, GraphNode node2)
        {
            this.Node1 = node1;
            this.Node2 = node2;
        }

        public enum EDoorDeletedThen
        {
            Visible,
            Invisible
        }

        public bool Linked
        {
            get
            {
                // Linked needs both directions; a one-way link counts as unlinked.
                return this.Node1.LinkedNodes.Contains(this.Node2) &&
                       this.Node2.LinkedNodes.Contains(this.Node1);
            }
        }

        /// <summary>
        /// Awake runs before this object's OnEnable, so the manager is found before the handler
        /// subscribes to it.
        /// </summary>
        private void Awake()
        {

            this.GNManager = GameObject.FindObjectOfType<GraphNodeManager>();
            this.GNManager.MaxDoorCount++;
        }

        private void OnEnable()
        {
            // The previous enable's handler is removed first, so each door counts once.
            this.GNManager.onRandomGraphGenerated -= this._onGraphGenerated;
            this.GNManager.onRandomGraphGenerated += this._onGraphGenerated = () =>
            {
                this.GNManager.DoorCount++;

                if (!Linked)
                {
                    if (DoorClosedThen == EDoorDeletedThen.Visible)
                    {
                        this.gameObject.SetActive(true);
                    }
                    else
                    {
                        this.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (DoorClosedThen == EDoorDeletedThen.Visible)
                    {
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.gameObject.SetActive(true);
                    }

                    // Linked doors cut their waypoints regardless of DoorClosedThen; these are
                    // detached, untagged and disabled before the final rescan.
                    if (CuttedWaypoints.Length > 0)
                    {
                        foreach (var wayPoint in CuttedWaypoints)
                            if (wayPoint != null)
                            {
                                wayPoint.transform.parent = null;
                                wayPoint.tag = "Untagged";
                                wayPoint.gameObject.SetActive(false);
                            }
                    }

                    if (CuttedItemPoints.Length > 0)
                    {
                        var im = GameObject.FindObjectOfType<ItemManager>();

                        foreach (var itemPoint in CuttedItemPoints)
                        {
                            if (itemPoint != null)
                            {
                                itemPoint.gameObject.SetActive(false);

                                // Each cut item point lowers CheckedPoints by one and leaves the
                                // H, K and C lists, so it is out of them before GenerateAll runs.
                                im.CheckedPoints--;

                                if (im.HPoints.Contains(itemPoint))
                                    im.HPoints.Remove(itemPoint);

                                if (im.KPoints.Contains(itemPoint))
                                    im.KPoints.Remove(itemPoint);

                                if (im.CPoints.Contains(itemPoint))
                                    im.CPoints.Remove(itemPoint);
                            }
                        }
                    }
                }

                // With three doors MaxDoorCount is 3, and only the third handler call, after all
                // three have pruned their points, triggers the rescan and generation.
                if (GNManager.DoorCount == GNManager.MaxDoorCount)
                {
                    AstarPath.active.Scan();
                    GameObject.FindObjectOfType<ItemManager>().GenerateAll();
                }
            };
        }

        
    }
}
