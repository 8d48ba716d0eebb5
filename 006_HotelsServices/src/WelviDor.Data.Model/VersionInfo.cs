/*
 * Release record mapped to the Version table. It holds a database-assigned VersionId, the device
 * platform in Type, and a Url.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model {
    [Alias("Version")]
    public class VersionInfo : TeamInfoBase {

        [PrimaryKey]
        [AutoIncrement]
        public Int32 VersionId { get; set; }


        public String Name { get; set; }


        public String VersionCode { get; set; }


        public String VersionConfig { get; set; }


        public SSDeviceType Type { get; set; }


        public String Tag { get; set; }


        public String Remark { get; set; }


        public String Url { get; set; }


        /// <summary>
        /// Plain Int32 here, not StatusEnum as on the other rows.
        /// </summary>
        public Int32 Status { get; set; }

    }
}
