/*
 * A level button that carries its level number and its star objects.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class ELVOVEXLevelItem : ELVOVEXLevel{
    public List<GameObject> _stars;
    public int level;
}
