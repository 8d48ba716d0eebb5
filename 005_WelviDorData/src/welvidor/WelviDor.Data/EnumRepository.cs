using System;

namespace WelviDor.Data
{
  /// <summary>
  /// 系统类型
  /// </summary>
  [Flags]
  public enum SysType
  {
    /// <summary>
    /// 项目
    /// </summary>
    [System.ComponentModel.Description("项目")]
    Project = 0,

    /// <summary>
    /// 应用
    /// </summary>
    [System.ComponentModel.Description("应用")]
    Application = 1,

    /// <summary>
    /// 服务
    /// </summary>
    [System.ComponentModel.Description("服务")]
    Service = 2
  }

  /// <summary>
  /// Disable is 0, so HasFlag(Disable) is true for every value; test for disabled by checking that
  /// the Enable bit is clear.
  /// </summary>
  [Flags]
  public enum StatusEnum
  {
    /// <summary>
    /// 禁用
    /// </summary>
    [System.ComponentModel.Description("禁用")]
    Disable = 0,

    /// <summary>
    /// 启用
    /// </summary>
    [System.ComponentModel.Description("启用")]
    Enable = 0x0001,

    [System.ComponentModel.Description("Android")]
    Android = 0x0002,

    [System.ComponentModel.Description("IOS")]
    IOS = 0x0004,

    /// <summary>
    /// Both platform bits: 0x0002 | 0x0004 = 0x0006. A value may also carry Enable, e.g. Enable |
    /// Android = 0x0003.
    /// </summary>
    [System.ComponentModel.Description("Android和IOS")]
    AndroidAndIOS = Android | IOS
  }

  /// <summary>
  /// Values are sequential numbers rather than single bits, so an OR of two members can equal a
  /// third: ProjectLogo | ApplicationLogo = 3 = ServiceLogo. Compare with == rather than HasFlag.
  /// </summary>
  [Flags]
  public enum AttachmentType
  {
    /// <summary>
    /// None is 0, so HasFlag(None) holds for every value.
    /// </summary>
    [System.ComponentModel.Description("默认")]
    None = 0,
    /// <summary>
    /// 项目Logo
    /// </summary>
    [System.ComponentModel.Description("项目Logo")]
    ProjectLogo = 1,

    /// <summary>
    /// 应用Logo
    /// </summary>
    [System.ComponentModel.Description("应用Logo")]
    ApplicationLogo = 2,

    /// <summary>
    /// 服务Logo
    /// </summary>
    [System.ComponentModel.Description("服务Logo")]
    ServiceLogo = 3,

    /// <summary>
    /// 任务流
    /// </summary>
    [System.ComponentModel.Description("任务流")]
    TaskFlow = 4,

    /// <summary>
    /// 任务文件
    /// </summary>
    [System.ComponentModel.Description("任务文件")]
    Task = 5,

    /// <summary>
    /// 产品文件
    /// </summary>
    [System.ComponentModel.Description("产品文件")]
    Product = 6,

    /// <summary>
    /// 需求文件
    /// </summary>
    [System.ComponentModel.Description("需求文件")]
    Require = 7,

    /// <summary>
    /// 部门Logo
    /// </summary>
    [System.ComponentModel.Description("部门Logo")]
    DepartmentLogo = 8,

    /// <summary>
    /// 需求定制文件
    /// </summary>
    [System.ComponentModel.Description("需求定制文件")]
    CustomMade = 9,

    /// <summary>
    /// 模板文件
    /// </summary>
    [System.ComponentModel.Description("模板文件")]
    FileTemplate = 10,

    /// <summary>
    /// WMS产品文件
    /// </summary>
    [System.ComponentModel.Description("WMS产品文件")]
    WmsProduct = 11,

    /// <summary>
    /// 系统发布包文件
    /// </summary>
    [System.ComponentModel.Description("系统发布包文件")]
    SysFile = 1000

  }

}
