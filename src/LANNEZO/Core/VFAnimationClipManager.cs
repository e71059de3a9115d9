/*
 * Tracks which animation paths have had events added, using two sets on the permanent instance: a
 * current set and a set saved earlier. SaveEventAddedAnimation moves the current entries into the
 * saved set and empties the current set. IsEventAdded copies a saved path back into the current
 * set when it is queried. ClearEventAddedAnimation drops only the saved set.
 */
using System.Collections.Generic;

using UnityEngine;

namespace LANNEZO.Core
{
    public class VFAnimationClipManager : AbstractVFPermanent
    {
        private ISet<string> _EventAddedAnimationSet = new HashSet<string>();
        private ISet<string> _BeforeAnimationSet = new HashSet<string>();

        private VFAnimationClipManager()
        {
        }

        static ISet<string> EventAddedAnimationSet
        {
            get
            {
                return GetInstance<VFAnimationClipManager>()._EventAddedAnimationSet;
            }
        }

        static ISet<string> BeforeEventAddedAnimationSet
        {
            get
            {
                return GetInstance<VFAnimationClipManager>()._BeforeAnimationSet;
            }
        }

        public static bool IsEventAdded(IVFResourceAnimation anim)
        {
            // Example: after "A" is registered and saved, the current set is empty. The first
            // IsEventAdded for "A" finds it in the saved set, adds it back to the current set and
            // returns true.
            if (BeforeEventAddedAnimationSet.Contains(anim.Path) && !EventAddedAnimationSet.Contains(anim.Path))
            {
                EventAddedAnimationSet.Add(anim.Path);
            }
            return EventAddedAnimationSet.Contains(anim.Path);

        }

        public static void ResisterEventAddedAnimation(IVFResourceAnimation anim)
        {
            EventAddedAnimationSet.Add(anim.Path);
        }

        public static void SaveEventAddedAnimation()
        {
            foreach (string key in EventAddedAnimationSet)
            {
                BeforeEventAddedAnimationSet.Add(key);
            }
            EventAddedAnimationSet.Clear();
        }

        public static void ClearEventAddedAnimation()
        {
            // The current set is left as it is; only the paths saved earlier are forgotten.
            BeforeEventAddedAnimationSet.Clear();
        }
    }
}
