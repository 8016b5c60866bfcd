// Stand-in for the MapMarker component of the minimap asset: a marker on the minimap, nothing more.
using UnityEngine;

public class MapMarker : MonoBehaviour { }
