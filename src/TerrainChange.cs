using UnityEngine;

//地形转换
public class TerrainChange : MonoBehaviour
{
}
