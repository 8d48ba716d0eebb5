/*
 * Maps the Attachment table through OrmLite with an auto-increment AttachmentId key. Each row
 * describes a stored file by several string fields and type values, and points at other records
 * through the relation and team id columns.
 */
using ServiceStack.DataAnnotations;
using System;

namespace WelviDor.Data.Model
{
    [Alias("Attachment")]
    public class AttachmentInfo : TeamInfoBase
    {
        [AutoIncrement, PrimaryKey]
        public int AttachmentId { get; set; }
        public string AppId { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Url { get; set; }
        public string Key { get; set; }
        public string Size { get; set; }
        public AttachmentFileType Type { get; set; }
        public int Status { get; set; }
        public string Remark { get; set; }
        public int RelationSysId { get; set; }
        public SysType SysType { get; set; }
        /// <summary>
        /// RelationId is the only nullable int here; the other ids default to 0 when unset.
        /// </summary>
        public int? RelationId { get; set; }
        public string FileId { get; set; }
        public string FileType { get; set; }

        public bool IsShared { get; set; }
        public int TeamId { get; set; }
        public int CreateAccountId { get; set; }
    }
}
