/*
 * Keeps a set of clash results together with two string lists and merge-distance settings, and
 * turns them into and out of project-file XML. XmlSerialize writes an element with a Type
 * attribute and then either a reference ID for an object the Serializer already holds, or the full
 * content: an Intersections element with one Clash per result and its Line children, then List1,
 * List2, IsMergeDistanceChecked and MergeDistance. XmlDeSerialize reads that layout back into a
 * new wrapper and also accepts Clash elements placed straight under the root. When a project
 * loads, the wrapper adds itself to the project store.
 */
using System;
using System.Collections.Generic;
using VidLibManaged;
using VdcCommon;
using VdcCommon.Geometry;
using System.Globalization;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;


namespace VdcModuleVmUi.ClashDetection
{
    public class ObjectIntersectionWrapper : IVdcObject
    {
        /// <summary>
        /// XmlIgnore keeps XmlSerializer away from this property; it is written and read by
        /// XmlSerialize and XmlDeSerialize below.
        /// </summary>
        [XmlIgnore]
        public ObservableBindingCollection<ObjectIntersection> ObjectIntersectionList { get; set; }        
        /// <summary>
        /// The defaults set here, merging on and a distance of 1, are what XmlDeSerialize keeps
        /// when a file lacks those settings or they fail to parse, and the empty lists are what a
        /// fresh wrapper writes.
        /// </summary>
        public ObjectIntersectionWrapper()
        {
            ObjectIntersectionList = new ObservableBindingCollection<ObjectIntersection>();
            List1 = new List<string>();
            List2 = new List<string>();
            IsMergeDistanceChecked = true;
            MergeDistance = 1;
        }
        public ObjectIntersectionWrapper(ObservableBindingCollection<ObjectIntersection> objectIntersectionList)
            : this()
        {            
            // The caller's collection is stored as is, so later changes to it show up in this
            // wrapper and in what gets saved.
            ObjectIntersectionList = objectIntersectionList;
        }
        /// <summary>
        /// Saved as one Value child per string, in list order, by the custom serializer rather than
        /// XmlSerializer.
        /// </summary>
        [XmlIgnore]
        public List<string> List1 { get; set; }
        [XmlIgnore]
        public List<string> List2 { get; set; }

        public bool IsMergeDistanceChecked { get; set; }

        public double MergeDistance { get; set; }

        public void XmlSerialize(XmlElement parentelement, string newelementname, Serializer serializer, bool replaceobjectwithreference, System.ComponentModel.AttributeCollection attributes, System.IO.FileInfo projectFileInfo)
        {
            // Type carries the assembly-qualified class name on every element, whether it holds
            // full content or a reference.
            XmlElement objectRoot = parentelement.OwnerDocument.CreateElement(newelementname);
            objectRoot.SetAttribute("Type", this.GetType().AssemblyQualifiedName);
            parentelement.AppendChild(objectRoot);

            // In reference mode only TargetObjectID is added, and only when the serializer already
            // lists this object; otherwise the element holds nothing but Type.
            if (replaceobjectwithreference)
            {
                if (serializer.IsInRefObjectList(this))
                {
                    objectRoot.SetAttribute("TargetObjectID", serializer.GetRefObjectIndex(this).ToString());
                }
            }
            else
            {
                // The ID comes from the same GetRefObjectIndex call that gives a reference element
                // its TargetObjectID.
                objectRoot.SetAttribute("ID", serializer.GetRefObjectIndex(this).ToString());
                    if (ObjectIntersectionList != null)
                    {
                        XmlElement clashListRoot = parentelement.OwnerDocument.CreateElement("Intersections");
                        objectRoot.AppendChild(clashListRoot);
                        // Each intersection becomes one Clash element in list order, and
                        // XmlDeSerialize adds them back in the same order.
                        foreach (ObjectIntersection clash in ObjectIntersectionList)
                        {
                            XmlElement clashElement = parentelement.OwnerDocument.CreateElement("Clash");
                            clashElement.SetAttribute("id", clash.id.ToString());
                            clashElement.SetAttribute("groupa", clash.groupA);
                            clashElement.SetAttribute("groupb", clash.groupB);
                            clashElement.SetAttribute("priority", clash.priority.ToString());
                            clashElement.SetAttribute("hash", clash.hash);
                            clashElement.SetAttribute("clashtype", clash.clashtype);
                            // Status and resolution go out as the enums' integer values, which the
                            // uint.Parse path in XmlDeSerialize reads first.
                            clashElement.SetAttribute("status", ((int)(clash.status)).ToString());
                            clashElement.SetAttribute("resolution", ((int)clash.Resolution).ToString());
                            // Floating values are written with InvariantCulture so 0.5 stays "0.5"
                            // on a machine whose culture uses a comma, matching the invariant
                            // Double.Parse calls in XmlDeSerialize.
                            clashElement.SetAttribute("size", clash.Size.ToString(CultureInfo.InvariantCulture));
                            clashElement.SetAttribute("probability", clash.Probability.ToString(CultureInfo.InvariantCulture));
                            clashElement.SetAttribute("risk", clash.Risk.ToString(CultureInfo.InvariantCulture));
                            clashElement.SetAttribute("comment", clash.Comment);
                            clashElement.SetAttribute("diagonalsize", clash.diagonalsize.ToString(CultureInfo.InvariantCulture));
                            // bool.ToString gives True or False, which Boolean.Parse accepts when
                            // the file is read.
                            clashElement.SetAttribute("isactualclash", clash.isactualclash.ToString());
                            clashElement.SetAttribute("minDist", clash.minDist.ToString(CultureInfo.InvariantCulture));

                            // viewP and lookAt are cast to VMFileLib_Point, so each must hold one
                            // for its coordinates to be written.
                            clashElement.SetAttribute("viewpX", ((VMFileLib_Point)clash.viewP).x.ToString(CultureInfo.InvariantCulture));
                            clashElement.SetAttribute("viewpY", ((VMFileLib_Point)clash.viewP).y.ToString(CultureInfo.InvariantCulture));
                            clashElement.SetAttribute("viewpZ", ((VMFileLib_Point)clash.viewP).z.ToString(CultureInfo.InvariantCulture));

                            clashElement.SetAttribute("lookatX", ((VMFileLib_Point)clash.lookAt).x.ToString(CultureInfo.InvariantCulture));
                            clashElement.SetAttribute("lookatY", ((VMFileLib_Point)clash.lookAt).y.ToString(CultureInfo.InvariantCulture));
                            clashElement.SetAttribute("lookatZ", ((VMFileLib_Point)clash.lookAt).z.ToString(CultureInfo.InvariantCulture));

                            // Each segment becomes a Line child; XmlDeSerialize reads every child
                            // of a Clash as a line, so nothing else may be appended to a Clash.
                            foreach (VdcLine3D line in clash.lines)
                            {
                                XmlElement lineElement = parentelement.OwnerDocument.CreateElement("Line");
                                lineElement.SetAttribute("x1", line.StartPoint.x.ToString(CultureInfo.InvariantCulture));
                                lineElement.SetAttribute("y1", line.StartPoint.y.ToString(CultureInfo.InvariantCulture));
                                lineElement.SetAttribute("z1", line.StartPoint.z.ToString(CultureInfo.InvariantCulture));
                                lineElement.SetAttribute("x2", line.EndPoint.x.ToString(CultureInfo.InvariantCulture));
                                lineElement.SetAttribute("y2", line.EndPoint.y.ToString(CultureInfo.InvariantCulture));
                                lineElement.SetAttribute("z2", line.EndPoint.z.ToString(CultureInfo.InvariantCulture));
                                clashElement.AppendChild(lineElement);
                            }
                            clashListRoot.AppendChild(clashElement);
                        }
                    }

                    // A list set to null is skipped; on reading, a missing list comes back as an
                    // empty list, not null.
                    if (List1 != null)
                    {
                        serializeList("List1", objectRoot, List1);
                    }
                    if (List2 != null)
                    {
                        serializeList("List2", objectRoot, List2);
                    }

                    // Stored as element text, True or False, rather than as an attribute like the
                    // clash data.
                    XmlElement isMergeDistanceCheckedElement = parentelement.OwnerDocument.CreateElement("IsMergeDistanceChecked");
                    isMergeDistanceCheckedElement.InnerText = IsMergeDistanceChecked.ToString();
                    objectRoot.AppendChild(isMergeDistanceCheckedElement);
                

                // Like the other settings, MergeDistance is written only in full-content mode,
                // never on a reference element.
                XmlElement MergeDistanceElement = parentelement.OwnerDocument.CreateElement("MergeDistance");
                MergeDistanceElement.InnerText = MergeDistance.ToString(CultureInfo.InvariantCulture);
                objectRoot.AppendChild(MergeDistanceElement);
            }
        }

        private void serializeList(String listelementname, XmlElement parentelement, List<string> list)
        {
            // An empty list still produces an empty element, which reads back as an empty list.
            XmlElement listElement = parentelement.OwnerDocument.CreateElement(listelementname);
            parentelement.AppendChild(listElement);

            foreach (String str in list)
            {
                XmlElement strElement = parentelement.OwnerDocument.CreateElement("Value");
                strElement.InnerText = str;
                listElement.AppendChild(strElement);
            }
        }

        private List<string> deserializelist(string listelementname, XmlElement parentelement)
        {
            List<string> lst = new List<string>();
            // SelectSingleNode with a bare name finds the first direct child of that name; the
            // Value texts are read in order into a new list, so List1 [a, b] round-trips as [a,
            // b].
            XmlElement listElement = (XmlElement)parentelement.SelectSingleNode(listelementname);
            if (listElement != null)
            {
                foreach (XmlElement strElement in listElement.ChildNodes)
                {
                    lst.Add(strElement.InnerText);
                }
            }
            return lst;
        }

        public IVdcObject XmlDeSerialize(XmlElement xmlelement, Serializer serializer, System.ComponentModel.AttributeCollection attributes, System.IO.FileInfo projectFileInfo)
        {
            // A new wrapper is built and returned, so the instance this is called on is left
            // unchanged.
            ObjectIntersectionWrapper clashListWrapper = new ObjectIntersectionWrapper();
            

            // Results gather here and are handed to the wrapper only after every Clash has parsed,
            // so a parse failure throws out of the method and returns no wrapper.
            ObservableBindingCollection<ObjectIntersection> clashList = new ObservableBindingCollection<ObjectIntersection>();

            XmlElement intersections = null;

            // When there is no "Intersections" element every child of the root is taken as a
            // clash, except the lists and merge settings written beside it.
            intersections = (XmlElement)xmlelement.SelectSingleNode("Intersections");
            if (intersections == null)
            {
                // fallback to old functionality
                intersections = xmlelement;
            }

            // id, groupa, groupb, priority, hash, clashtype, status and the six viewpoint
            // attributes are read with no null check, so each Clash must carry them; size,
            // comment, diagonalsize, probability, risk, isactualclash and minDist are optional and
            // keep what new ObjectIntersection() sets when absent.
            foreach (XmlElement clashElement in intersections.ChildNodes)
            {
                if (intersections == xmlelement && (clashElement.Name == "List1" || clashElement.Name == "List2" || clashElement.Name == "IsMergeDistanceChecked" || clashElement.Name == "MergeDistance"))
                    continue;
                ObjectIntersection intersection = new ObjectIntersection();
                intersection.id = uint.Parse(clashElement.Attributes["id"].Value);
                intersection.groupA = clashElement.Attributes["groupa"].Value;
                intersection.groupB = clashElement.Attributes["groupb"].Value;
                intersection.priority = int.Parse(clashElement.Attributes["priority"].Value);
                intersection.hash = clashElement.Attributes["hash"].Value;
                intersection.clashtype = clashElement.Attributes["clashtype"].Value;
                try         // status is stored sometimes as an int, sometimes as a string representation
                {
                    intersection.status = (ClashStatus)uint.Parse(clashElement.Attributes["status"].Value);
                }
                catch
                {
                    // When the integer parse throws, the text is taken as a ClashStatus member
                    // name, matched ignoring case; text that is neither still throws out of this
                    // method.
                    intersection.status = (ClashStatus)(Enum.Parse(typeof(ClashStatus), clashElement.Attributes["status"].Value, true));
                }
                try         // older files have no resolution; then it is kept at 0 for no resolution
                {
                    if (clashElement.Attributes["resolution"] == null)
                    {
                        intersection.Resolution = ClashResolutions.None;
                    }
                    else
                    {
                        intersection.Resolution = (ClashResolutions)uint.Parse(clashElement.Attributes["resolution"].Value);
                    }
                }
                catch
                {
                    // A present resolution that is not an unsigned integer is read as a
                    // ClashResolutions name, ignoring case.
                    intersection.Resolution = (ClashResolutions)(Enum.Parse(typeof(ClashResolutions), clashElement.Attributes["resolution"].Value, true));
                }
                // Only a missing optional attribute is skipped; one that is present but cannot be
                // parsed still throws.
                if (clashElement.Attributes["size"] != null)
                {
                    intersection.Size = Double.Parse(clashElement.Attributes["size"].Value, CultureInfo.InvariantCulture);
                }
                if (clashElement.Attributes["comment"] != null)
                {
                    intersection.Comment = clashElement.Attributes["comment"].Value;
                }
                if (clashElement.Attributes["diagonalsize"] != null)
                {
                    intersection.diagonalsize = Double.Parse(clashElement.Attributes["diagonalsize"].Value, CultureInfo.InvariantCulture);
                }
                if (clashElement.Attributes["probability"] != null)
                {
                    intersection.Probability = Double.Parse(clashElement.Attributes["probability"].Value, CultureInfo.InvariantCulture);
                }
                if (clashElement.Attributes["risk"] != null)
                {
                    intersection.Risk = Double.Parse(clashElement.Attributes["risk"].Value, CultureInfo.InvariantCulture);
                }
                if (clashElement.Attributes["isactualclash"] != null)
                {
                    intersection.isactualclash = Boolean.Parse(clashElement.Attributes["isactualclash"].Value);
                }
                if (clashElement.Attributes["minDist"] != null)
                {
                    intersection.minDist = Double.Parse(clashElement.Attributes["minDist"].Value, CultureInfo.InvariantCulture);
                }

                // viewP and lookAt are rebuilt as VMFileLib_Point, the type XmlSerialize casts
                // them to when writing.
                intersection.viewP = new VMFileLib_Point(Double.Parse(clashElement.Attributes["viewpX"].Value, CultureInfo.InvariantCulture), 
                    Double.Parse(clashElement.Attributes["viewpY"].Value, CultureInfo.InvariantCulture),
                    Double.Parse(clashElement.Attributes["viewpZ"].Value, CultureInfo.InvariantCulture));

                intersection.lookAt = new VMFileLib_Point(Double.Parse(clashElement.Attributes["lookatX"].Value, CultureInfo.InvariantCulture),
                    Double.Parse(clashElement.Attributes["lookatY"].Value, CultureInfo.InvariantCulture),
                    Double.Parse(clashElement.Attributes["lookatZ"].Value, CultureInfo.InvariantCulture));


                // Every child node of the Clash is parsed as a Line with x1 to z2 attributes; a
                // Clash with no children gets an empty line list.
                intersection.lines = new List<VdcLine3D>();
                foreach (XmlNode lineNode in clashElement.ChildNodes)
                {
                    double x1 = Double.Parse(lineNode.Attributes["x1"].Value, CultureInfo.InvariantCulture);
                    double y1 = Double.Parse(lineNode.Attributes["y1"].Value, CultureInfo.InvariantCulture);
                    double z1 = Double.Parse(lineNode.Attributes["z1"].Value, CultureInfo.InvariantCulture);
                    double x2 = Double.Parse(lineNode.Attributes["x2"].Value, CultureInfo.InvariantCulture);
                    double y2 = Double.Parse(lineNode.Attributes["y2"].Value, CultureInfo.InvariantCulture);
                    double z2 = Double.Parse(lineNode.Attributes["z2"].Value, CultureInfo.InvariantCulture);

                    VdcLine3D line = new VdcLine3D(new VdcPoint3D(x1, y1, z1), new VdcPoint3D(x2, y2, z2));
                    intersection.lines.Add(line);
                }
                clashList.Add(intersection);
            }

            // List1 and List2 are always set to lists here, empty when their elements are missing.
            clashListWrapper.ObjectIntersectionList = clashList;
            clashListWrapper.List1 = deserializelist("List1", xmlelement);
            clashListWrapper.List2 = deserializelist("List2", xmlelement);

            // These lookups use the root even when clashes came from an Intersections child, since
            // the settings are written beside it.
            XmlElement isMergeDistanceCheckedElement = (XmlElement)xmlelement.SelectSingleNode("IsMergeDistanceChecked");
            if (isMergeDistanceCheckedElement != null)
            {
                try
                {
                    clashListWrapper.IsMergeDistanceChecked = Boolean.Parse(isMergeDistanceCheckedElement.InnerText);
                }
                catch //Backwards compatibility: if the value cannot be read, the default
                    // isMergeDistanceChecked property is kept (ie true)
                { }
            }
            XmlElement MergeDistanceElement = (XmlElement)xmlelement.SelectSingleNode("MergeDistance");
            if (MergeDistanceElement != null)
            {
                try
                {
                    clashListWrapper.MergeDistance = Double.Parse(MergeDistanceElement.InnerText, CultureInfo.InvariantCulture);
                }
                catch //Backwards compatibility: if the value cannot be read, the default
                    // MergeDistance property is kept (ie 1)
                { }
            }

            return clashListWrapper;
        }

        #region IVdcObject Members

        public void DoAtProjectLoad()
        {
            // Registers the loaded wrapper in VdcProject.Instance.Store, the same store
            // GroupPriorityDialog searches for its view model.
            VdcProject.Instance.Store.Add(this);
        }

        public void DoAtProjectSave()
        {
            
        }

        public void AddedToStore()
        {
            
        }

        /// <summary>
        /// The accessors do nothing, so handlers are not kept and this object raises no
        /// PropertyChanged.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }
        #endregion
    }
}
