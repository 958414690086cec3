// Stand-in for the HART level transmitter: it keeps its parameter values in a data file, executes
// the commands it knows on them and answers with HART response codes from its own rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DRAVEVIO.DTM500.Library;

namespace Device
{
    /// <summary>
    /// The data file holds one line a command ("command|number|read" or "write") and one line a
    /// parameter ("name|value" or "name|value|min|max"). Each command reads the file as it is at
    /// that moment (it stands for the measurement, which moves on its own); a write is saved back
    /// to it.
    /// </summary>
    public partial class HartDevice : IHartDevice, IDDManager
    {
        public const int NotImplemented = 64;
        public const int WriteProtected = 7;
        public const int TooLarge = 3;
        public const int TooSmall = 4;
        public const int TooFewDataBytes = 5;
        private const string WriteProtection = "ElettronicServices_swWriteProtection";

        private List<string> _objLines;
        private readonly Dictionary<int, bool> _objCommands = new Dictionary<int, bool>();

        public HartDevice(string dataFile)
        {
            DataFile = Path.GetFullPath(dataFile);
            Load();
            foreach (string line in _objLines)
            {
                string[] parts = line.Split('|');
                if (parts[0] == "command")
                    _objCommands[int.Parse(parts[1], CultureInfo.InvariantCulture)] = parts[2] == "write";
            }
        }

        public string DataFile { get; private set; }

        /// <summary>
        /// The parameter's value in the data file as text, or null when the device has no such
        /// parameter; a value set is saved to the file.
        /// </summary>
        public string this[string name]
        {
            get
            {
                Load();
                return Value(name);
            }
            set
            {
                Load();
                Store(name, value);
                File.WriteAllLines(DataFile, _objLines);
            }
        }

        private void Load()
        {
            _objLines = new List<string>(File.ReadAllLines(DataFile));
        }

        private string Value(string name)
        {
            int index = IndexOf(name);
            return index < 0 ? null : _objLines[index].Split('|')[1];
        }

        private void Store(string name, string value)
        {
            string[] parts = _objLines[IndexOf(name)].Split('|');
            parts[1] = value;
            _objLines[IndexOf(name)] = string.Join("|", parts);
        }

        private int IndexOf(string name)
        {
            for (int index = 0; index < _objLines.Count; index++)
                if (_objLines[index].StartsWith(name + "|", StringComparison.Ordinal) && !_objLines[index].StartsWith("command|", StringComparison.Ordinal))
                    return index;
            return -1;
        }

        /// <summary>
        /// A command the device does not know, or not in that direction, is not implemented. A
        /// write is refused while the write protection is on, when a value is missing, or when a
        /// value is outside the parameter's limits; else every value is stored.
        /// </summary>
        public int[] Execute(int command, bool write, IDictionary<string, object> values)
        {
            bool knownWrite;
            Load();
            if (!_objCommands.TryGetValue(command, out knownWrite) || knownWrite != write)
                return new[] { command, NotImplemented, 0 };
            if (!write)
            {
                foreach (string name in new List<string>(values.Keys))
                    values[name] = Value(name);
                return new[] { command, 0, 0 };
            }
            if (Value(WriteProtection) != "0")
                return new[] { command, WriteProtected, 0 };
            foreach (KeyValuePair<string, object> pair in values)
            {
                int index = IndexOf(pair.Key);
                if (pair.Value == null || index < 0)
                    return new[] { command, TooFewDataBytes, 0 };
                string[] parts = _objLines[index].Split('|');
                if (parts.Length == 4)
                {
                    double value = Convert.ToDouble(pair.Value, CultureInfo.InvariantCulture);
                    if (value > double.Parse(parts[3], CultureInfo.InvariantCulture))
                        return new[] { command, TooLarge, 0 };
                    if (value < double.Parse(parts[2], CultureInfo.InvariantCulture))
                        return new[] { command, TooSmall, 0 };
                }
            }
            foreach (KeyValuePair<string, object> pair in values)
                Store(pair.Key, Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(DataFile, _objLines);
            return new[] { command, 0, 0 };
        }
    }
}
