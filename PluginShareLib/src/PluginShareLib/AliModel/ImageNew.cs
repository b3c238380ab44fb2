/*
 * Defines the JSON shapes for image records, mapping camelCase keys to properties through
 * Newtonsoft JsonProperty attributes. ImageBase holds the fields every record shares, including
 * nested Shield and Quality objects. ImageFromPhotobank and ImageNormal derive from it, and
 * ImageDetail and ImageNew derive from ImageNormal. ImageDetail and ImageNew therefore also carry
 * FileUrl, while ImageFromPhotobank does not.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PluginShareLib.AliModel
{
    public class ImageBase
    {
        [JsonProperty("fileFlag")]
        public string FileFlag { get; set; }
        [JsonProperty("imgURL")]
        public string ImgUrl { get; set; }
        [JsonProperty("fileSrcOrder")]
        public int FileSrcOrder { get; set; }
        [JsonProperty("fileDestOrder")]
        public int FileDestOrder { get; set; }
        [JsonProperty("fileId")]
        public long FileId { get; set; }
        [JsonProperty("isError")]
        public bool IsError { get; set; }
        /// <summary>
        /// When the JSON lacks a "shield" or "quality" key, Newtonsoft leaves these references
        /// null, so check them before reading nested fields.
        /// </summary>
        [JsonProperty("shield")]
        public Shield Shield { get; set; }
        [JsonProperty("quality")]
        public Quality Quality { get; set; }
    }

    public class Quality
    {
        [JsonProperty("bodyObvious")]
        public long BodyObvious { get; set; }

        [JsonProperty("hgt")]
        public long Hgt { get; set; }

        [JsonProperty("isRim")]
        public long IsRim { get; set; }

        [JsonProperty("isSquare")]
        public long IsSquare { get; set; }

        [JsonProperty("mosaic")]
        public long Mosaic { get; set; }

        [JsonProperty("npx")]
        public long Npx { get; set; }

        /// <summary>
        /// PredictScore and Status are strings while every other field here is a long, so their
        /// JSON values are kept as text.
        /// </summary>
        [JsonProperty("predictScore")]
        public string PredictScore { get; set; }

        [JsonProperty("pureBg")]
        public long PureBg { get; set; }

        [JsonProperty("qualitySuggest")]
        public long QualitySuggest { get; set; }

        [JsonProperty("wid")]
        public long Wid { get; set; }

        [JsonProperty("showError")]
        public long ShowError { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    public class Shield
    {
        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// Uses the same fileSavePath and fileName keys as ImageNew but derives from ImageBase
    /// directly, so it has no FileUrl.
    /// </summary>
    public class ImageFromPhotobank : ImageBase
    {
        [JsonProperty("fileSavePath")]
        public string FileSavePath { get; set; }
        [JsonProperty("fileName")]
        public string FileName { get; set; }
        [JsonProperty("fileHeight")]
        public long FileHeight { get; set; }
        [JsonProperty("fileWidth")]
        public long FileWidth { get; set; }
    }

    public class ImageNormal : ImageBase
    {
        [JsonProperty("fileURL")]
        public string FileUrl { get; set; }
    }

    public class ImageDetail : ImageNormal
    {
        /// <summary>
        /// Repeats the photobank size keys because ImageDetail and ImageFromPhotobank share no base
        /// below ImageBase.
        /// </summary>
        [JsonProperty("fileHeight")]
        public long FileHeight { get; set; }
        [JsonProperty("fileWidth")]
        public long FileWidth { get; set; }
    }

    public class ImageNew : ImageNormal
    {
        [JsonProperty("fileSavePath")]
        public string FileSavePath { get; set; }
        [JsonProperty("fileName")]
        public string FileName { get; set; }
        [JsonProperty("fileMd5")]
        public string FileMd5 { get; set; }
        [JsonProperty("fileSize")]
        public long FileSize { get; set; }
    }
}
