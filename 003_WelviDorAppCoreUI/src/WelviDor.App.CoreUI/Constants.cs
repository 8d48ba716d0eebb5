/*
 * Gathers the string identifiers for content channels and for the display positions inside them.
 * The Channel_ and Position_ prefixes group the members, and code passes on the string values, not
 * the member names.
 */
namespace WelviDor.App.CoreUI
{
    public static class Constants
    {
        /// <summary>
        /// The home channel's value is AppHome, and the Position_Home_ values below reuse that
        /// prefix.
        /// </summary>
        public const string Channel_Home = "AppHome";
        public const string Channel_Recommend = "Recommend";
        public const string Channel_ProductSearch = "ProductSearch";
        public const string Channel_NewChipProduct = "NewChipProduct";
        public const string Channel_NewThisWeek = "NewThisWeek";
        public const string Channel_Banner = "Banner";
        public const string Channel_RecommendedGood = "RecommendedGood";

        public const string Position_Home_Text = "AppHomeText";
        public const string Position_Home_Banner = "AppHomeBanner";
        public const string Position_Home_TescoTimes = "AppHomeTescoTimes";
        public const string Position_Home_GoodRecommend = "AppHomeGoodRecommend";
        /// <summary>
        /// The value drops the Recommend ending that the member name carries, so string comparisons
        /// must use AppHomeBrandDirectSupply.
        /// </summary>
        public const string Position_Home_BrandDirectSupplyRecommend = "AppHomeBrandDirectSupply";

        /// <summary>
        /// The name says Recommend_Sale, but the value is RecommendedSale.
        /// </summary>
        public const string Position_Recommend_Sale = "RecommendedSale";

        /// <summary>
        /// Unlike most positions, this value has no channel prefix; it is just Keys.
        /// </summary>
        public const string Position_ProductSearch_Keys = "Keys";

        public const string Position_NewChipProductHead = "NewChipProductHead";

        public const string Position_NewThisWeekHead = "NewThisWeekHead";

        public const string Position_RecommendHead = "RecommendHead";

        public const string Position_RecommendedGoodHead = "RecommendedGoodHead";

        /// <summary>
        /// Every Banner position from here to the end begins with Banner, matching the
        /// Channel_Banner value.
        /// </summary>
        public const string Position_BannerMembershipInterests = "BannerMembershipInterests";

        public const string Position_BannerCustomerService = "BannerCustomerService";

        public const string Position_BannerEvaluation = "BannerEvaluation";

        public const string Position_BannerAboutUs = "BannerAboutUs";

        public const string Position_BannerFeedback = "BannerFeedback";

        public const string Position_BannerCommonProblems = "BannerCommonProblems";

        public const string Position_BannerUserAgreement = "BannerUserAgreement";

        public const string Position_BannerUpgrade = "BannerUpgrade";

        public const string Position_BannerRedPackRule = "BannerRedPackRule";

        public const string Position_BannerSignRedPackDetailDescribe = "BannerSignRedPackDetailDescribe";

        public const string Position_BannerRecommendRedPackDetailDescribe = "BannerRecommendRedPackDetailDescribe";
    }
}
