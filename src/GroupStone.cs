/*
 * Holds an untyped ArrayList that collects StoneObject entries passed to AddStone.
 */
using System;
using System.Collections;

[Serializable]
public class GroupStone
{
    public ArrayList arraySo;

    public GroupStone()
    {
        arraySo = new ArrayList();
    }

    public void AddStone(StoneObject stone)
    {
        arraySo.Add(stone);
    }
}
