/*
 * Tests the XML round trip of ObjectIntersectionWrapper, which holds a clash list, two name lists
 * and merge-distance settings. Helpers build a fully populated clash, write a wrapper under a
 * Project root with XmlSerialize, and read it back with XmlDeSerialize or parse hand-written XML.
 * The cases cover a full round trip under a comma-decimal culture, clashes stored directly under
 * the root with status given by name or number, defaults for missing or unreadable values, an
 * exception for a missing required attribute, and writing by reference. Parallel test runs are
 * disabled for the whole assembly because tests share the VdcProject singleton and one changes the
 * thread culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml;
using VdcCommon;
using VdcCommon.Geometry;
using VdcModuleVmUi.ClashDetection;
using VidLibManaged;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VdcModuleVmUi.Tests
{
    public class ObjectIntersectionWrapperTests
    {
        public ObjectIntersectionWrapperTests()
        {
            VdcProject.Instance.CreateNewProject();
        }

        private static ObjectIntersection Clash(uint id, string hash, ClashStatus status, ClashResolutions resolution)
        {
            // Every field gets a non-default value, including fractions such as 0.125 and negative
            // coordinates, so a lost field or a culture-dependent decimal separator shows up in
            // the comparison.
            return new ObjectIntersection
            {
                id = id, groupA = "Walls", groupB = "Ducts", priority = 7, hash = hash, clashtype = "Hard",
                status = status, Resolution = resolution, Size = 0.125, Probability = 87.5, Risk = 6.13,
                Comment = "check, then move", diagonalsize = 1.5, isactualclash = true, minDist = 0.25,
                viewP = new VMFileLib_Point(1.5, -2.25, 3), lookAt = new VMFileLib_Point(0.5, 0.75, -1.25),
                lines = new List<VdcLine3D>
                {
                    new VdcLine3D(new VdcPoint3D(0.5, 1, 1.5), new VdcPoint3D(2.5, 3, 3.5)),
                    new VdcLine3D(new VdcPoint3D(-1, -2, -3), new VdcPoint3D(4.75, 5, 6))
                }
            };
        }

        private static XmlElement Save(ObjectIntersectionWrapper wrapper, Serializer serializer, bool asReference)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("Project"));
            // The wrapper adds its own element under the given parent, named ClashList; the
            // serializer and asReference decide whether full content or only a reference is
            // written.
            wrapper.XmlSerialize(doc.DocumentElement, "ClashList", serializer, asReference, null, null);
            // The root starts empty, so its first child is the element the wrapper just wrote.
            return (XmlElement)doc.DocumentElement.FirstChild;
        }

        private static ObjectIntersectionWrapper Load(XmlElement element)
        {
            return (ObjectIntersectionWrapper)new ObjectIntersectionWrapper().XmlDeSerialize(element, new Serializer(), null, null);
        }

        private static XmlElement Parse(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        /// <summary>
        /// The attributes a clash needs for reading, reused in hand-written XML; the damaged-file
        /// test removes hash from it to make reading fail.
        /// </summary>
        private const string Required = "id='4' groupa='A' groupb='B' priority='2' hash='A|a|B|b' clashtype='Clearance' " +
            "viewpX='1' viewpY='2' viewpZ='3' lookatX='0.5' lookatY='0.5' lookatZ='0.5'";

        [Fact]
        public void SavedClashListReadsBackWhole_UnderADecimalCommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so values written or read with culture
            // formatting would not survive; the finally block restores the culture for later
            // tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ObservableBindingCollection<ObjectIntersection> clashes = new ObservableBindingCollection<ObjectIntersection>
                {
                    Clash(3, "W|w1|D|d1", ClashStatus.Old, ClashResolutions.Ignored),
                    Clash(9, "W|w2|D|d2", ClashStatus.Active, ClashResolutions.Resolved)
                };
                ObjectIntersectionWrapper wrapper = new ObjectIntersectionWrapper(clashes);
                wrapper.List1.AddRange(new[] { "Walls", "Floors" });
                wrapper.List2.Add("Ducts");
                // False and 0.75 differ from the defaults true and 1 seen in the older-file test,
                // so a reader that kept its defaults could not pass.
                wrapper.IsMergeDistanceChecked = false;
                wrapper.MergeDistance = 0.75;

                ObjectIntersectionWrapper loaded = Load(Save(wrapper, new Serializer(), false));

                Assert.Equal(2, loaded.ObjectIntersectionList.Count);
                for (int i = 0; i < clashes.Count; i++)
                {
                    ObjectIntersection expected = clashes[i];
                    ObjectIntersection actual = loaded.ObjectIntersectionList[i];
                    Assert.Equal(
                        new object[] { expected.id, expected.groupA, expected.groupB, expected.priority, expected.hash, expected.clashtype, expected.status, expected.Resolution,
                            expected.Size, expected.Probability, expected.Risk, expected.Comment, expected.diagonalsize, expected.isactualclash, expected.minDist },
                        new object[] { actual.id, actual.groupA, actual.groupB, actual.priority, actual.hash, actual.clashtype, actual.status, actual.Resolution,
                            actual.Size, actual.Probability, actual.Risk, actual.Comment, actual.diagonalsize, actual.isactualclash, actual.minDist });
                    // The points are compared as flat arrays of doubles rather than as objects.
                    Assert.Equal(Coordinates(expected), Coordinates(actual));
                }
                Assert.Equal(new[] { "Walls", "Floors" }, loaded.List1);
                Assert.Equal(new[] { "Ducts" }, loaded.List2);
                Assert.False(loaded.IsMergeDistanceChecked);
                Assert.Equal(0.75, loaded.MergeDistance);

                // After loading, DoAtProjectLoad puts the wrapper in the project store, and Single
                // checks it is the only wrapper there.
                loaded.DoAtProjectLoad();
                Assert.Same(loaded, VdcProject.Instance.Store.GetObjectsOfType(typeof(ObjectIntersectionWrapper)).Single());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static double[] Coordinates(ObjectIntersection clash)
        {
            VMFileLib_Point view = (VMFileLib_Point)clash.viewP;
            VMFileLib_Point lookAt = (VMFileLib_Point)clash.lookAt;
            // View point, look-at point, then each line's start and end; the Clash helper's two
            // lines give 6 + 12 = 18 numbers.
            return new[] { view.x, view.y, view.z, lookAt.x, lookAt.y, lookAt.z }
                .Concat(clash.lines.SelectMany(l => new[] { l.StartPoint.x, l.StartPoint.y, l.StartPoint.z, l.EndPoint.x, l.EndPoint.y, l.EndPoint.z }))
                .ToArray();
        }

        [Fact]
        public void OlderFiles_ClashesUnderTheRootWithStatusNamesAndDefaults()
        {
            // The clash elements sit directly under ClashList with no Intersections element;
            // status 'aCtIvE' reads as Active regardless of case and status '2' reads as Old.
            ObjectIntersectionWrapper loaded = Load(Parse(
                "<ClashList><Clash " + Required + " status='aCtIvE' /><Clash " + Required + " status='2' resolution='Approved' /></ClashList>"));

            Assert.Equal(2, loaded.ObjectIntersectionList.Count);
            ObjectIntersection first = loaded.ObjectIntersectionList[0];
            Assert.Equal(ClashStatus.Active, first.status);
            Assert.Equal(ClashResolutions.None, first.Resolution);
            // Missing optional attributes come back as 0, null and false, with no lines.
            Assert.Equal(new object[] { 0d, null, 0d, 0d, 0d, false }, new object[] { first.Size, first.Comment, first.diagonalsize, first.Probability, first.Risk, first.isactualclash });
            Assert.Empty(first.lines);
            Assert.Equal(ClashStatus.Old, loaded.ObjectIntersectionList[1].status);
            Assert.Equal(ClashResolutions.Approved, loaded.ObjectIntersectionList[1].Resolution);
            // With no list or merge elements, List1 is empty and the merge settings take their
            // defaults, true and 1.
            Assert.Empty(loaded.List1);
            Assert.True(loaded.IsMergeDistanceChecked);
            Assert.Equal(1, loaded.MergeDistance);

            // A wrapper saved with a null clash list reads back with an empty one, while List1 and
            // MergeDistance still come through.
            ObjectIntersectionWrapper withoutClashList = Load(Save(
                new ObjectIntersectionWrapper { ObjectIntersectionList = null, List1 = new List<string> { "Walls" }, MergeDistance = 2 }, new Serializer(), false));
            Assert.Empty(withoutClashList.ObjectIntersectionList);
            Assert.Equal(new[] { "Walls" }, withoutClashList.List1);
            Assert.Equal(2, withoutClashList.MergeDistance);
        }

        [Fact]
        public void DamagedFiles_UnreadableMergeSettingsKeepDefaults_AndAMissingRequiredAttributeThrows()
        {
            // 'maybe' is not a boolean and '1,5m' is not a number, so both settings keep their
            // defaults instead of throwing.
            ObjectIntersectionWrapper loaded = Load(Parse(
                "<ClashList><Intersections /><IsMergeDistanceChecked>maybe</IsMergeDistanceChecked><MergeDistance>1,5m</MergeDistance></ClashList>"));
            Assert.True(loaded.IsMergeDistanceChecked);
            Assert.Equal(1, loaded.MergeDistance);

            // Removing hash from the required attributes makes loading throw; ThrowsAny accepts
            // any exception type.
            Assert.ThrowsAny<Exception>(() => Load(Parse(
                "<ClashList><Intersections><Clash " + Required.Replace("hash='A|a|B|b' ", "") + " status='0' /></Intersections></ClashList>")));
        }

        [Fact]
        public void WrittenByReference_OnlyAListedObjectGetsItsTarget_AndNeverItsContent()
        {
            ObjectIntersectionWrapper wrapper = new ObjectIntersectionWrapper();
            wrapper.ObjectIntersectionList.Add(Clash(1, "h", ClashStatus.New, ClashResolutions.None));

            // A new serializer has no record of the wrapper, so a reference write emits neither a
            // target attribute nor any content.
            XmlElement unlisted = Save(wrapper, new Serializer(), true);
            Assert.False(unlisted.HasAttribute("TargetObjectID"));
            Assert.False(unlisted.HasChildNodes);

            Serializer serializer = new Serializer();
            // An unrelated object is registered first, so the wrapper is not the first object this
            // serializer numbers; the asserts expect the wrapper to get 1.
            serializer.GetRefObjectIndex(new object());
            XmlElement full = Save(wrapper, serializer, false);
            // The full write gives the wrapper ID 1, and the following reference write with the
            // same serializer points to it through TargetObjectID, still with no children.
            XmlElement reference = Save(wrapper, serializer, true);
            Assert.Equal("1", full.GetAttribute("ID"));
            Assert.Equal("1", reference.GetAttribute("TargetObjectID"));
            Assert.False(reference.HasChildNodes);
        }
    }
}
