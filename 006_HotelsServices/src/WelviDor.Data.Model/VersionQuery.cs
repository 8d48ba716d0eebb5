/*
 * Version filter fields. Type and Status are nullable, so each can be left unset, while VersionId
 * falls back to 0.
 */
using System;

namespace WelviDor.Data.Model {
    public class VersionQuery : QueryBase
    {
        public Int32 VersionId { get; set; }

        public String Name { get; set; }

        public String VersionCode { get; set; }

        public SSDeviceType? Type { get; set; }

        public String Tag { get; set; }

        public int? Status { get; set; }
    }
}
