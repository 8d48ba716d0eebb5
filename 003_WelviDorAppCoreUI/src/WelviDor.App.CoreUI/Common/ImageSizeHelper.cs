/*
 * Holds query-string suffixes for resized thumbnails from an imageView2 image service. The numbers
 * in each constant's name match the w and h values it requests.
 */
namespace WelviDor.App.CoreUI
{
    /// <summary>
    /// 七牛缩略图√
    /// </summary> 
    public static class ImageSizeHelper
    {
        /// <summary>
        /// Every value begins with '?', so it is appended to an image URL that has no query yet.
        /// For example, url + Size_120_120 gives url?imageView2/1/w/120/h/120.
        /// </summary>
        public const string Size_120_120 = "?imageView2/1/w/120/h/120";
        public const string Size_160_160 = "?imageView2/1/w/160/h/160";
        public const string Size_200_200 = "?imageView2/1/w/200/h/200";
        public const string Size_240_240 = "?imageView2/1/w/240/h/240";
        public const string Size_300_300 = "?imageView2/1/w/300/h/300";
        public const string Size_400_274 = "?imageView2/1/w/400/h/274";
        public const string Size_640_460 = "?imageView2/1/w/640/h/460";
        public const string Size_640_640 = "?imageView2/1/w/640/h/640";
        public const string Size_1500_644 = "?imageView2/1/w/1500/h/644";
        public const string Size_1500_760 = "?imageView2/1/w/1500/h/760";
        public const string Size_1500_800 = "?imageView2/1/w/1500/h/800";
        public const string Size_1500_1500 = "?imageView2/1/w/1500/h/1500";
    }
}
