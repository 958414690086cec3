// Stand-in for the device-description driver's observe objects
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using DRAVEVIO.DTM500.Library;

namespace Device
{
    public partial class HartDevice
    {
        /// <summary>
        /// The observe objects of the device description, from observe.xml beside the data file:
        /// one Object element each, whose Order attribute is the object's order and whose other
        /// attributes are its keys.
        /// </summary>
        public void GetObserveObjects(out List<ObserveObjects> observeObjects)
        {
            observeObjects = new List<ObserveObjects>();
            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.Load(Path.Combine(Path.GetDirectoryName(DataFile), "observe.xml"));
            foreach (XmlElement element in document.GetElementsByTagName("Object"))
            {
                ObserveObjects observeObject = new ObserveObjects();
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    if (attribute.Name == "Order")
                        observeObject.shOrder = short.Parse(attribute.Value, CultureInfo.InvariantCulture);
                    else
                        observeObject.objDictObserveObjects[attribute.Name] = attribute.Value;
                }
                observeObjects.Add(observeObject);
            }
        }
    }
}
