using System.Collections.Generic;
using UnityEngine;

public class SceneStationPlacement : MonoBehaviour
{
	public void SetStationPlacement(List<StationList> newstationlist, 
									List<GameObject> stationWaypoints,
									ref ServiceCounter myServiceCounterReference,
									LevelRequirement currentLevelRequirements,
									SceneController myscenecontrollerreference)
	{
		// With no waypoints, nothing is placed and the list is left as it is.
		if (stationWaypoints.Count > 0)
		{
			// first lets assure that all stations are placed
			StationWaypoint myWaypointReference = null;

			// place stations first
			foreach (StationList sl in newstationlist)
			{
				foreach (GameObject go in stationWaypoints)
				{
					// see if the station is here
					myWaypointReference = go.GetComponent<StationWaypoint>();

					if (myWaypointReference)
					{
						// Each station takes the first waypoint whose placement matches; a station
						// with no match is skipped.
						if (myWaypointReference.GetStationPlacement() == sl.stationWaypoint)
						{
							switch (sl.stationID)
							{
								case StationTypes.COUNTERA:
								case StationTypes.COUNTERB:
								case StationTypes.COUNTERC:
								case StationTypes.SERVICE_COUNTER_TWOSLOT:
								case StationTypes.SERIVCE_COUNTER_THREESLOT:
								case StationTypes.SERVICE_COUNTER_FOURSLOT:
									{
										GameObject tempGo = myWaypointReference.SetStation(sl.stationID, myscenecontrollerreference);
										// Counter stations carry the service counter, which gets
										// the three-star target once it is found.
										myServiceCounterReference = tempGo.GetComponentInChildren<ServiceCounter>();

										if (myServiceCounterReference)
										{
											myServiceCounterReference.StartUp(currentLevelRequirements.threeStar);
										}
										break;
									}
								default:
									{
										myWaypointReference.SetStation(sl.stationID, myscenecontrollerreference);
										break;
									}
							}

							Destroy(go, 0.125f);
							// Removing from the list being enumerated is only allowed because the
							// loop breaks right after it. Each waypoint can therefore hold only
							// one station.
							stationWaypoints.Remove(go);

							break;
						}
					}
				}
			}

			// clear out leftover station waypoints
			// - all gameobject waypoints should be cleared at this point 
			myWaypointReference = null;

			foreach (GameObject go in stationWaypoints)
			{
				myWaypointReference = go.GetComponent<StationWaypoint>();

				if (myWaypointReference)
				{
					// clear out all unspecified stations
					if (!myWaypointReference.IsStationSet())
					{
						myWaypointReference.SetStation(StationTypes.NONE, myscenecontrollerreference);
						Destroy(go, 0.125f);
					}
				}
			}

			// finish by clearing out the list
			// to ensure we don't accidentally destroy unspecified
			stationWaypoints.Clear();
		}
	}
}
