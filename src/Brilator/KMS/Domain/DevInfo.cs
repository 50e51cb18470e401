/*
 * Serializable device record: a name, an address kept as a string, an int port and a serial
 * number.
 */
using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class DevInfo
    {
        public long DevID { get; set; }
        public string DevName { get; set; }
        public string DevIP { get; set; }
        public int DevPort { get; set; }
        public string DevSN { get; set; }
    }
}
