/*
 * Finds the clashes for each group pair on a worker thread and labels them against the project's
 * known clashes. The static objects and combinations and the instance's tolerances and mergeDist
 * must be set before WorkerMethod runs. Each pair's clashes are merged by view point, then marked
 * Active when their hash matches a known clash, or New with a fresh id and index. Results gather
 * under a lock so GetObjects can copy them while the run goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VdcCommon;
using VidLibManaged;

namespace VdcModuleVmUi.ClashDetection
{
    /// <summary>
    /// The clash detection worker, run on its own thread by ClashDetectionControl.OnWorkerMethodStart.
    /// </summary>
    public class MyClass
    {
        public string g1;
        public string o1;
        public string g2;
        public string o2;
        public float tolerance;
        public Dictionary<string, double> tolerances;
        public double mergeDist;

        /// <summary>
        /// The clashes that the project already holds.
        /// </summary>
        public static ObservableBindingCollection<ObjectIntersection> objects;
        public static List<ClashDetectionControl.GroupGroupValue> combinations;

        public event Action<string> OnWorkerComplete;

        private readonly List<ObjectIntersection> results = new List<ObjectIntersection>();

        public void WorkerMethod()
        {
            // New ids continue after the highest known id, and new indexes after the last known
            // entry: with known ids 3 and 7, two new clashes get ids 8 and 9 and indexes 2 and 3.
            uint nextId = objects.Count == 0 ? 1 : objects.Max(o => o.id) + 1;
            int nextIndex = objects.Count;

            // The combinations come sorted, highest priority first.
            foreach (ClashDetectionControl.GroupGroupValue combination in combinations)
            {
                // Cancellation is only seen between pairs, so the pair under way is finished
                // first.
                if (ClashDetectionControl.Cancelled)
                    break;

                // Both group names must be keys of tolerances, or the lookup throws.
                double tol = Math.Max(tolerances[combination.Group1], tolerances[combination.Group2]);
                foreach (ObjectIntersection clash in merge(VmViewerManagedAPI.FindIntersections(combination.Group1, combination.Group2, tol)))
                {
                    clash.washandled = true;
                    ObjectIntersection known = objects.FirstOrDefault(o => o.hash == clash.hash);
                    if (known != null)
                    {
                        clash.status = ClashStatus.Active;
                        clash.intersectionindex = objects.IndexOf(known);
                    }
                    else
                    {
                        clash.status = ClashStatus.New;
                        clash.id = nextId++;
                        clash.intersectionindex = nextIndex++;
                    }
                    // Locked because GetObjects may copy the list from another thread at the same
                    // time.
                    lock (results)
                    {
                        results.Add(clash);
                    }
                }
            }

            OnWorkerComplete?.Invoke(ClashDetectionControl.Cancelled ? "Cancelled" : results.Count + " clashes found");
        }

        /// <summary>
        /// Clashes of one pair of groups whose view points lie within mergeDist of each other
        /// become one, with the lines of all of them.
        /// </summary>
        private List<ObjectIntersection> merge(List<ObjectIntersection> clashes)
        {
            if (mergeDist <= 0)
                return clashes;

            List<ObjectIntersection> merged = new List<ObjectIntersection>();
            foreach (ObjectIntersection clash in clashes)
            {
                VMFileLib_Point p = (VMFileLib_Point)clash.viewP;
                // Each clash is compared only with the clashes kept so far: view points at x 0,
                // 0.3 and 0.6 with mergeDist 0.4 give two clashes, as 0.6 lies 0.6 from the kept
                // 0.
                ObjectIntersection near = merged.FirstOrDefault(m =>
                {
                    VMFileLib_Point q = (VMFileLib_Point)m.viewP;
                    return Math.Sqrt((p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y) + (p.z - q.z) * (p.z - q.z)) <= mergeDist;
                });
                if (near != null)
                {
                    // The kept clash takes the other's lines, but its other fields stay its own.
                    near.lines.AddRange(clash.lines);
                }
                else
                {
                    merged.Add(clash);
                }
            }
            return merged;
        }

        /// <summary>
        /// A copy of the results found so far.
        /// </summary>
        public List<ObjectIntersection> GetObjects()
        {
            lock (results)
            {
                return new List<ObjectIntersection>(results);
            }
        }
    }
}
