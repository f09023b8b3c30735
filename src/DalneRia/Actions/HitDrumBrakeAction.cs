/*
 * Frees a stuck handbrake on a brake system for a cost of 1. The action is offered only when the
 * wheels are locked and the brakes have been inspected.
 */
using DalneRia.Core;
using UnityEngine;

namespace DalneRia.Actions
{
    public class HitDrumBrakeAction : VehicleAction
    {
        private readonly BrakeSystem _target;

        public HitDrumBrakeAction(BrakeSystem target)
        {
            _target = target;
        }

        public override string Name { get { return "ACTION_SHARP_HIT"; } }

        public override bool IsDoable
        {
            get { return base.IsDoable && _target.WheelsLocked && _target.IsInspected; }
        }

        public override int Cost { get { return 1; } }

        protected override bool InvokeInternal()
        {
            // The invoke step checks only the lock state, and returns false without changing
            // anything once the wheels are free.
            if (!_target.WheelsLocked)
            {
                return false;
            }

            _target.FixStuckHandbrake();
            return true;
        }
    }
}
