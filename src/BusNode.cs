using Microsoft.Xna.Framework;
using System;

/** @brief   This class defines an element of the bus path, it includes its type, the position and if it is a POI for passangers, also Static method to determine how close is the object have to be to activate it. */
public class BusNode
{
    /// <summary>
    /// Distance in world units within which a node counts as reached; it is shared by all nodes.
    /// </summary>
    public static float s_triggerZone = 10;

    public Type m_type;
    public Vector2 m_position;

    public enum Type
    {
        TurnPoint,
        Stop,
    }

    /// <summary>
    /// Nodes are turn points by default; pass station true for a stop.
    /// </summary>
    public BusNode(float x, float y, bool station = false)
    {
        m_position = new Vector2(x, y);
        if(station) m_type = Type.Stop;
        else m_type = Type.TurnPoint;
    }
}
