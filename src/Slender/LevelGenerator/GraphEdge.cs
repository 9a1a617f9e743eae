namespace Slender.LevelGenerator
{
    public class GraphEdge
    {
        public GraphNode Vertice1, Vertice2;

        public bool Equals(GraphEdge obj)
        {
            // Uses the overloaded ==, so an edge matches its own reverse.
            return this == obj;
        }

        static public bool operator == (GraphEdge n1, GraphEdge n2)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(n1, n2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)n1 == null) || ((object)n2 == null))
            {
                return false;
            }
            // Direction does not matter: A–B equals B–A.
            return (n1.Vertice1 == n2.Vertice1 && n1.Vertice2 == n2.Vertice2) || (n1.Vertice1 == n2.Vertice2 && n1.Vertice2 == n2.Vertice1);
        }

        static public bool operator != (GraphEdge n1, GraphEdge n2)
        {
            return !(n1 == n2);
        }
    }
}
