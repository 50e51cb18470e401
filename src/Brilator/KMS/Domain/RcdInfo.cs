/*
 * Serializable punch record added and queried through IRcdDao. RcdImg holds an image as raw bytes,
 * and ImgStatus records its state.
 */
using System;
using Brilator.KMS.Types;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class RcdInfo
    {
        public long RcdID { get; set; }
        public long EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public long DevID { get; set; }
        public DateTime RcdTime { get; set; }
        public bool IsManual { get; set; }
        public int? AdminID { get; set; }
        public long OPID { get; set; }
        public IMG_STATUS ImgStatus { get; set; }
        public byte[] RcdImg { get; set; }
        /// <summary>
        /// Defaults to VALID, so a record built without setting this field counts as valid.
        /// </summary>
        public RCD_ISVALIDATE IsValidate { get; set; } = RCD_ISVALIDATE.VALID;
    }
}
