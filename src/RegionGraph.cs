/*
 * Bootstraps the current Region from the scene. If none exists, it creates one from the inspector
 * mission weights; if the Region has no districts, it builds them from the SceneGraph and captures
 * the first. SetRegion turns each graph vertex into a District with its stations, then links
 * neighbours in a second pass once every District exists. Start destroys the component's own
 * GameObject, so this setup runs once per scene load.
 */
using System.Collections.Generic;
using System.Linq;
using Fragment.Graph;
using PolygonEditorPlugin;
using UnityEngine;

public class RegionGraph : MonoBehaviour
{
    /// <summary>
    /// These weights go to a new Region in the order regular, tow, medical, truck.
    /// </summary>
    public int towMissinoWeight;
    public int medicalMissionWeight;
    public int truckMissionWeight;

    private Region _region;
    public int regularMissionWeight = 1;

    private void Awake()
    {
        _region = Region.Current;

        if (_region == null)
        {
            // Used only when no Region is already current, so an existing Region keeps its own
            // name and weights.
            _region = new Region(Application.loadedLevelName, regularMissionWeight, towMissinoWeight, medicalMissionWeight, truckMissionWeight);
            Region.Current = _region;

        }

        if (_region.Districts == null)
        {
            SetRegion(_region);

            var district = _region.Districts[0];
            district.Capture();
        }
    }

    private void Start()
    {
        Destroy(gameObject);
    }

    private void SetRegion(Region region)
    {
        var graph = (FindObjectOfType(typeof(SceneGraph)) as SceneGraph).MyGraph;
        var districtVertexMap = new Dictionary<Vertex, District>();

        // District ids start at 1 and follow the order of graph.Vertices.
        int id = 1;

        // Set up districts without graph connections
        foreach (var v in graph.Vertices)
        {
            // Get game object with district script
            var editorDistrict = v.Go.GetComponent<EditorDistrict>();

            if (editorDistrict == null)
            {
                Debug.LogError("Graph node is not linked to a game object with EditorDistrict script attached to it");
                // Returning here skips neighbour linking and SetDistricts, so the region gets no
                // districts.
                return;
            }

            var polygon = editorDistrict.GetComponent<Polygon>();

            // Create District runtime logic class
            var district = new District(region, id, editorDistrict.requiredReputation, v.Id, polygon.Points.ToArray(), editorDistrict.transform, editorDistrict.weights);

            // Set stations

            var stations = new List<Station>();

            foreach (var station in editorDistrict.stations)
			{
				Station newStation = null;
				switch(station.type)
				{
					case EditorStation.StationType.Regular:
					newStation = new VehicleStation(station.Position, district);
						break;
					case EditorStation.StationType.Truck:
					newStation = new TruckStation(station.Position, district);
						break;
					case EditorStation.StationType.Helicopter:
					newStation = new HelicopterStation(station.Position, district);
						break;
					case EditorStation.StationType.Service:
					newStation = new ServiceStation(station.Position, district);
						break;
				}
				stations.Add(newStation);
			}

            district.Stations = stations;

            // Init
            districtVertexMap.Add(v, district);

            id++;
        }

        // Connect them using neighbour asignment
        foreach (var kvp in districtVertexMap)
        {
            var neighbourVertices = graph.GetAllNeighbours(kvp.Key);
            var neighbours = new List<District>();
            
            foreach (var vertex in neighbourVertices)
            {
                // Every neighbour is a graph vertex that the first pass mapped, so this lookup
                // finds its District.
                neighbours.Add(districtVertexMap[vertex]);
            }

            kvp.Value.Neighbours = neighbours.ToArray();
        }

        // Init region
        region.SetDistricts(districtVertexMap.Values.ToArray());
    }
}
