using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace SpriteMoveSep19
{
    /// <summary>
    /// Fixed graph of 400 nodes. Load must run before Connect, Search or getNodePos, because array
    /// entries start null.
    /// </summary>
    class Graph
    {
        int mapSize;  //Max Number of nodes for the graph
        GraphNode[] nodes; //arary of nodes

        public Graph() //Constructor
        {
            mapSize = 400;
            nodes = new GraphNode[mapSize];
        }

        public void Load() //Loads graph
        {
            for (int i = 0; i < mapSize; i++)
            {
                nodes[i] = new GraphNode();
            }

        }

        /// <summary>
        /// The edge goes one way: only node a lists b as a neighbour. Call it both ways for a
        /// two-way link.
        /// </summary>
        public void Connect(int a, int b) //Connectes point to another point
        {
           
                nodes[a].connect(b);
        }


        public GraphNode[] getNodes() //Returns nodes list to gameplay
        {
            return nodes;
        }

        public void ClearNodes()  //Clears all the nodes of thier properties so pathfinding can run again
        {
            for (int i = 0; i < mapSize; i++)
            {
                nodes[i].setMarked(false);
            }
        }


        public Vector2 getNodePos(int c) //Gets position of the node from a refrenced int 
        {
           return nodes[c].getPos();
        
        }

        /// <summary>
        /// Returns the node after location on the shortest path to target. target must be
        /// reachable, or the frontier runs out.
        /// </summary>
        public int Search(int location, int target)  // Breadth First search
        {
            int myPos = location;

            List<int> frontier = new List<int>();

           
          
            frontier.Add(myPos);

            

            while( myPos != target)
            {
                foreach(int i in nodes[myPos].getConnectors())
                {
                    if (nodes[i].getMarked() == false)
                    {
                        nodes[i].setPrev(myPos);
                        nodes[i].setMarked(true);
                        frontier.Add(i);

                    }
                }

                    
               

                // Dropping the node just expanded makes frontier behave as a FIFO queue, which
                // gives breadth-first order.
                frontier.RemoveAt(0);
                myPos = frontier[0];
 
               }

          
            // Marks are reset so the next Search starts with every node unvisited.
            ClearNodes();

            // Walks the predecessor links back from the target to the step taken from location.
            int step = target;
            while (step != location && nodes[step].getPrev() != location)
                step = nodes[step].getPrev();
            return step;
        }
    }
}
