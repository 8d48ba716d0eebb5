/*
 * Defines the ServiceStack OrmLite mapping and request-shape classes for parameters, positions,
 * product comments, products, product types, recommendations and collections. Classes carrying an
 * Alias attribute bind to the database table or view it names: the Info classes map tables and the
 * View classes map the v_ views, which add display columns such as type or channel names. Query
 * and Post classes both derive from QueryBase and carry filter or write inputs. The Post classes
 * largely mirror the fields of the matching Info class. Model classes such as ProductDetailModel
 * and ProductCommentDataModel bundle several mapped rows into one result. There are no methods and
 * no shared state; properties marked Ignore are skipped by OrmLite and exist only on the in-memory
 * object.
 */
using System;
using System.Collections.Generic;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    #region Param
    /// <summary>
    /// Status is nullable here, so a query can leave it unset, which is distinct from every enum
    /// value; the persisted classes hold a non-nullable status.
    /// </summary>
    public class ParamQuery : QueryBase
    {
        public int ParamId { get; set; }
        public string SearchKey { get; set; }
        public StatusEnum? Status { get; set; }
    }
    #endregion

    #region ParamItem
    /// <summary>
    /// Same filter shape as ParamQuery, plus ParamItemId and ParamId.
    /// </summary>
    public class ParamItemQuery : QueryBase
    {
        public int ParamItemId { get; set; }
        public int ParamId { get; set; }
        public string SearchKey { get; set; }
        public StatusEnum? Status { get; set; }
    }
    /// <summary>
    /// Status is non-nullable, so a post that never sets it carries the enum's zero value rather
    /// than null.
    /// </summary>
    public class ParamItemPost : QueryBase
    {
        public int ParamItemId { get; set; }
        public int ParamId { get; set; }
        public string Value { get; set; }
        public StatusEnum Status { get; set; }
    }

    /// <summary>
    /// Maps to the ParamItem table; the inherited TeamInfoBase members are mapped along with the
    /// fields declared here.
    /// </summary>
    [Alias("ParamItem")]
    public class ParamItemInfo : TeamInfoBase
    {
        /// <summary>
        /// With PrimaryKey and AutoIncrement, OrmLite leaves this column out of inserts and the
        /// database assigns the id.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int ParamItemId { get; set; }
        public int ParamId { get; set; }
        public string Value { get; set; }
        public StatusEnum Status { get; set; }
    }
    #endregion

    #region Position
    /// <summary>
    /// Allows filtering by numeric ChannelId or by string ChannelKey.
    /// </summary>
    public class PositionQuery : QueryBase
    {
        public int PositionId { get; set; }
        public int ChannelId { get; set; }
        public string SearchKey { get; set; }
        public string ChannelKey { get; set; }
        public StatusEnum? Status { get; set; }
    }
    /// <summary>
    /// Reads from v_position. It has no PrimaryKey attribute, unlike PositionInfo, and it adds
    /// ChannelName and ChannelKey, which the Position table mapping does not have.
    /// </summary>
    [Alias("v_position")]
    public class PositionView : TeamInfoBase
    {
        public int PositionId { get; set; }
        public string Name { get; set; }
        public int ChannelId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Remark { get; set; }
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
        public PositionType Type { get; set; }
        public string ChannelName { get; set; }
        public string ChannelKey { get; set; }
        public string Key { get; set; }
    }
    /// <summary>
    /// Write-side mapping of the Position table; the attribute order of AutoIncrement and
    /// PrimaryKey has no effect on the mapping.
    /// </summary>
    [Alias("Position")]
    public class PositionInfo : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int PositionId { get; set; }
        public string Name { get; set; }
		public string Key { get; set; }
        public int ChannelId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Remark { get; set; }
        public int Sort { get; set; }
        public PositionType Type { get; set; }
        public StatusEnum Status { get; set; }
    }
    #endregion

    #region ProductComment
    /// <summary>
    /// A single post carries one Content and one OptionMobile together with a list of order-item
    /// and product pairs in ProductCommentList. SourceList holds plain strings rather than
    /// attachment ids.
    /// </summary>
    public class ProductCommentPost : QueryBase
    {
        public int ProductCommentId { get; set; }
        public int OrderId { get; set; }    
        public string Content { get; set; }
        public List<ProductComment> ProductCommentList { get; set; }
        public List<string> SourceList { get; set; }
        public string OptionMobile { get; set; }//手机型号
    }
    /// <summary>
    /// Links an existing comment id to an attachment id; the same pair of columns appears on
    /// ProductCommentSourceInfo.
    /// </summary>
    public class ProductCommentSourcePost : QueryBase
    {
        public int ProductCommentId { get; set; }
        public int AttachmentId { get; set; }
    }
    /// <summary>
    /// Not derived from QueryBase and not mapped to any table; it pairs an order with the items
    /// listed under it and an IsUpload flag.
    /// </summary>
    public class ProductCommentModel
    {
        public bool IsUpload { get; set; }
        public int OrderId { get; set; }   
        public List<ProductComment> ProductCommentList { get; set; }

    }
    /// <summary>
    /// No Alias attribute, so this is a plain value holder; its two ids match the OrderItemId and
    /// ProductId columns of ProductCommentInfo.
    /// </summary>
    public class ProductComment
    {
        public int OrderItemId { get; set; }
        public int ProductId { get; set; }
    }
    /// <summary>
    /// Combines one row from v_ProductComment with the source rows that share its ProductCommentId.
    /// </summary>
    public class ProductCommentDataModel
    {
        public ProductCommentView ProductComment { get; set; }
        public List<ProductCommentSourceInfo> ProductCommentSourceList { get; set; }
    }
    /// <summary>
    /// Each row stores both OrderItemId and ProductId, so a comment is tied to a specific item of
    /// an order rather than only to the order.
    /// </summary>
    [Alias("ProductComment")]
    public class ProductCommentInfo : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int ProductCommentId { get; set; }
        public int OrderId { get; set; }       
        public int OrderItemId { get; set; }
        public int ProductId { get; set; }    
        public string OptionMobile { get; set; }//手机型号    
        public string Content { get; set; }   
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
    }
    /// <summary>
    /// Child rows of a comment, joined to it through ProductCommentId. AttachmentId, SourceName and
    /// Source are all stored on each row.
    /// </summary>
    [Alias("ProductCommentSource")]
    public class ProductCommentSourceInfo : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int ProductCommentSourceId { get; set; }
        public int ProductCommentId { get; set; }
        public string SourceName { get; set; }
        public string Source { get; set; }
        public int AttachmentId { get; set; }
        public StatusEnum Status { get; set; } 
    }

    /// <summary>
    /// 评价视图
    /// </summary>
    [Alias("v_ProductComment")]
    public class ProductCommentView : TeamInfoBase
    {
        /// <summary>
        /// The view mapping repeats the PrimaryKey and AutoIncrement attributes of the table class,
        /// so OrmLite treats ProductCommentId as the view's key.
        /// </summary>
        [AutoIncrement]
        [PrimaryKey]
        public int ProductCommentId { get; set; }
        public int OrderId { get; set; }
        public int OrderItemId { get; set; }
        public int ProductId { get; set; }
        public string Content { get; set; }
        public string OptionMobile { get; set; }//手机型号  
        public int Sort { get; set; }
        /// <summary>
        /// 用户手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 用户头像
        /// </summary>
        public string Picture { get; set; }
    }

    #endregion

    #region Product
    /// <summary>
    /// Carries only a product id on top of QueryBase.
    /// </summary>
    public class ProductModel : QueryBase
    {
        public int ProductId { get; set; }
    }
    /// <summary>
    /// Type and Status are nullable filters, while ProductTypeId is a plain int whose unset value
    /// is 0.
    /// </summary>
    public class ProductQuery : QueryBase
    {
        public int ProductId { get; set; }
        public int ProductTypeId { get; set; }
        public ProductType? Type { get; set; }
        public string SearchKey { get; set; }
        public StatusEnum? Status { get; set; }
    }
    /// <summary>
    /// Same fields as ProductQuery; it is kept as a separate type alongside the v_product_simple
    /// view.
    /// </summary>
    public class ProductSimpleQuery : QueryBase
    {
        public int ProductId { get; set; }
        public int ProductTypeId { get; set; }
        public ProductType? Type { get; set; }
        public string SearchKey { get; set; }
        public StatusEnum? Status { get; set; }
    }
    /// <summary>
    /// Field-for-field input counterpart of ProductInfo, excluding the ignored ImgKey.
    /// </summary>
    public class ProductPost : QueryBase
    {
        public int ProductId { get; set; }
        public int ProductTypeId { get; set; }
        public ProductType Type { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Img { get; set; }
        public Decimal Price { get; set; }
        public Decimal MarketPrice { get; set; }
        public string Remark { get; set; }
        public int SalesCount { get; set; }
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
        public string SpecificationParameter { get; set; }
        public int Qty { get; set; }
		public string Tags { get; set; }
    }
    /// <summary>
    /// Holds only the id and the Content text of a product.
    /// </summary>
    public class ProductContentPost : QueryBase
    {
        public int ProductId { get; set; }
        public string Content { get; set; }
    }
    /// <summary>
    /// Holds only the id and the SpecificationParameter text of a product.
    /// </summary>
    public class ProductSParameterPost : QueryBase
    {
        public int ProductId { get; set; }
        public string SpecificationParameter { get; set; }
    }
    /// <summary>
    /// Adds ProductTypeName to the Product table columns.
    /// </summary>
    [Alias("v_product")]
    public class ProductView : TeamInfoBase
    {
        [PrimaryKey]
        [AutoIncrement]
        public int ProductId { get; set; }
        public int ProductTypeId { get; set; }
        public ProductType Type { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Img { get; set; }
        public Decimal Price { get; set; }
        public Decimal MarketPrice { get; set; }
        public string Remark { get; set; }
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
        public string ProductTypeName { get; set; }
        public string SpecificationParameter { get; set; }
        public int SalesCount { get; set; } 
        public int Qty { get; set; }
		public string Tags { get; set; }
        /// <summary>
        /// Ignored by OrmLite, so it is never read from v_product. It stays at DateTime.MinValue
        /// until code sets it on the object.
        /// </summary>
        [Ignore]
        public DateTime CacheDate { get; set; }
    }
    /// <summary>
    /// Lighter projection without Content or SpecificationParameter, adding ProductTypeName and
    /// ParentTypeName.
    /// </summary>
    [Alias("v_product_simple")]
    public class ProductSimpleView : TeamInfoBase
    {
        [PrimaryKey]
        [AutoIncrement]
        public int ProductId { get; set; }
        public int ProductTypeId { get; set; }
        public ProductType Type { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public string Img { get; set; }
        public Decimal Price { get; set; }
        public Decimal MarketPrice { get; set; }
        public string Remark { get; set; }
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
        public string ProductTypeName { get; set; }
		 public string ParentTypeName { get; set; }//父级类别
        public int SalesCount { get; set; } 
        public int Qty { get; set; }
		public string Tags { get; set; }
    }
    /// <summary>
    /// Each row carries a product's id and type together with an attachment's Url, AttachmentId and
    /// Key.
    /// </summary>
    [Alias("v_product_attachment")]
    public class ProductAttachmentView :TeamInfoBase
    {
        [PrimaryKey]
        [AutoIncrement]
        public int ProductId { get; set; }
        public int ProductTypeId { get; set; }
        public string Remark { get; set; }
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
        public string Url { get; set; }
        public int AttachmentId { get; set; }
        public string Key { get; set; }
    }
    /// <summary>
    /// Type is non-nullable here, while the query classes use a nullable ProductType to make it
    /// optional.
    /// </summary>
    [Alias("Product")]
    public class ProductInfo : TeamInfoBase
    {
        [PrimaryKey]
        [AutoIncrement]
        public int ProductId { get; set; }
        public int ProductTypeId { get; set; }
        public ProductType Type { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Img { get; set; }
        public Decimal Price { get; set; }
        public Decimal MarketPrice { get; set; }
        public string Remark { get; set; }
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
        public string SpecificationParameter { get; set; }
        public int SalesCount { get; set; } 
        public int Qty { get; set; }
        public string Tags { get; set; }
        /// <summary>
        /// Not a column; it lives only on the in-memory object and is never persisted with the
        /// product.
        /// </summary>
        [Ignore]
        public string ImgKey { get; set; }
    }

    /// <summary>
    /// 产品详情
    /// </summary>
    public class ProductDetailModelQuery : QueryBase
    {
        public int ProductId { get; set; }
        /// <summary>
        /// 抢购ID
        /// </summary>
        public int ChipDetailId { get; set; }
        public string Name { get; set; }
        public ProductType Type { get; set; }
        public string SearchKey { get; set; }
    }
    /// <summary>
    /// Aggregate returned for a detail view: the product row, an optional sale record, attachment
    /// rows and parameter-item rows, each filled separately.
    /// </summary>
    public class ProductDetailModel
    {
        /// <summary>
        /// 产品信息
        /// </summary>
        public ProductInfo ProductData { get; set; }
        /// <summary>
        /// 抢购信息
        /// </summary>
        public ChipDetailInfo ChipDetail { get; set; }
        /// <summary>
        /// 产品附件
        /// </summary>
        public List<ProductAttachmentView> ProductAttachment { get; set; }
        /// <summary>
        /// 产品属性
        /// </summary>
        public List<ProductParamItemInfo> ProductParamItem { get; set; }
    }
    #endregion
	 #region ProductThisWeek 本周热点
    /// <summary>
    /// Same filter fields as ProductQuery.
    /// </summary>
    public class ProductThisWeekQuery : QueryBase
    {
        public int ProductId { get; set; }
        public int ProductTypeId { get; set; }
        public ProductType? Type { get; set; }
        public string SearchKey { get; set; }
        public StatusEnum? Status { get; set; }
    }
    #endregion

    #region ProductParamItem

    /// <summary>
    /// Filters a product-to-parameter-item link by link id, item id or product id.
    /// </summary>
    public class ProductParamItemQuery : QueryBase
    {
        public int ProductParamItemId { get; set; }
        public int ParamItemId { get; set; }
        public int ProductId { get; set; }
        public string SearchKey { get; set; }
        public StatusEnum? Status { get; set; }
    }

    /// <summary>
    /// Sends one product id with a list of ids in a single request.
    /// </summary>
    public class ProductParamItemPost : QueryBase
    {
        public int ProductId { get; set; }
        public List<int> IdList { get; set; }
    }

    #endregion

    #region Recommend
    public class RecommendQuery : QueryBase
    {
        public int RecommendId { get; set; }
        public int ChannelId { get; set; }
        public int PositionId { get; set; }
        public int ProductId { get; set; }
        public string SearchKey { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public StatusEnum? Status { get; set; }
    }

    /// <summary>
    /// Identifies channel and position by string keys rather than numeric ids; these match the
    /// ChannelKey and Key columns on PositionView.
    /// </summary>
    public class RecommendModelQuery : QueryBase
    {
        public string ChannelKey { get; set; }
        public string PositionKey { get; set; }
        public string SearchKey { get; set; }
        public DefaultDisplay IsDefaultDisplay { get; set; }
    }

    /// <summary>
    /// Carries a batch of recommend ids with a single IsDisplay value that covers all of them.
    /// </summary>
    public class RecommendDefaultDisplayPost : QueryBase
    {
        public List<int> RecommendList { get; set; }
        public bool IsDisplay { get; set; }
    }

    #endregion

    #region ProductTypeQuery

    /// <summary>
    /// ParentId is nullable so it can be omitted, while Status is non-nullable and always holds a
    /// value, zero by default.
    /// </summary>
    public class ProductTypeQuery : QueryBase
    {
        public int ProductTypeId { get; set; }
        public int? ParentId { get; set; }
        public string SearchKey { get; set; }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public StatusEnum Status { get; set; }
        /// <summary>
        /// 是否根据父级名称排序
        /// </summary>
        public bool IsByParentName { get; set; }
		
    }

    /// <summary>
    /// Unlike the nullable ParentId in ProductTypeQuery, the stored ParentId always holds a number.
    /// </summary>
    [Alias("ProductType")]
    public class ProductTypeInfo : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int ProductTypeId { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        public string Img { get; set; }
        public string Remark { get; set; }
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
    }

    #endregion

    #region ProductCollect
    /// <summary>
    /// Identifies a collect entry and the product it refers to.
    /// </summary>
    public class ProductCollectPost : QueryBase
    {
        public int ProductCollectId { get; set; }
        public int ProductId { get; set; }
    }
    public class ProductCollectQuery : QueryBase
    {
        public int ProductId { get; set; }
    }
    /// <summary>
    /// Maps the ProductCollect table; it has no column of its own identifying the owner beyond what
    /// TeamInfoBase provides.
    /// </summary>
    [Alias("ProductCollect")]
    public class ProductCollectInfo : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int ProductCollectId { get; set; }
        public int ProductId { get; set; }     
        public string Remark { get; set; }
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
    }
    #endregion

}
