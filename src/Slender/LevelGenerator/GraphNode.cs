/*
 * Graph vertex placed in the scene and drawn as a green gizmo sphere. AddLink and RemoveLink keep
 * links symmetric by calling the other node once with initiator false, which stops the recursion.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Slender.LevelGenerator
{
    public class GraphNode : MonoBehaviour
    {
        public List<GraphNode> LinkedNodes;

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(transform.position, .2f);
        }

        public void AddLink(GraphNode node, bool initiator = true)
        {
            if (LinkedNodes == null)
                LinkedNodes = new List<GraphNode>();

            if(initiator)
                node.AddLink(this,false);

            // The Contains check prevents duplicate links when AddLink is called again for the
            // same pair.
            if (!LinkedNodes.Contains(node))
                LinkedNodes.Add(node);
        }

        public void RemoveLink(GraphNode node, bool initiator = true)
        {
            if (LinkedNodes.Contains(node))
            {
                if(initiator)
                    node.RemoveLink(this,false);
                LinkedNodes.Remove(node);
            }
        }
    }
}
