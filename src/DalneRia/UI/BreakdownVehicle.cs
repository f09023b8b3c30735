using System;
using DalneRia.Core;
using UnityEngine;

namespace DalneRia.UI
{
    /// <summary>
    /// The mission's vehicle in the scene: shows the model of the current mission and, once every
    /// object has woken, announces the vehicle with its breakdowns. The vehicle belongs to the
    /// scene: leaving it drops AccidentVehicle.Current, so the next mission builds a new one.
    /// </summary>
    public class BreakdownVehicle : MonoBehaviour
    {
        /// <summary>
        /// Used as an index (models, mission thumbnails), so the order stays.
        /// </summary>
        public enum Model
        {
            Hatchback,
            Sedan,
            Van
        }

        public static event Action BreakdownVehicleCreated;

        /// <summary>
        /// One object per Model value; only the current mission's stays active.
        /// </summary>
        public GameObject[] models = new GameObject[0];

        private void Awake()
        {
            for (int i = 0; i < models.Length; i++)
            {
                models[i].SetActive(i == (int)Mission.CurrentMission.Model);
            }
        }

        private void Start()
        {
            if (BreakdownVehicleCreated != null)
            {
                BreakdownVehicleCreated();
            }
        }

        private void OnDestroy()
        {
            AccidentVehicle.Current = null;
        }
    }
}
