using System;
using System.Collections.Generic;

namespace WelviDor.Data
{
  /// <summary>
  /// ParentId and Parent describe the same link, one by id and one by reference, and ChildGroupList
  /// holds the reverse link; nothing here keeps them in step.
  /// </summary>
  public class AuthGroup
  {
    /// <summary>
    /// 主键
    /// </summary>
    public int AuthGroupId
    {
      get;
      set;
    }

    /// <summary>
    /// 关联项目ID
    /// </summary>
    public int RelationId
    {
      get;
      set;
    }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name
    {
      get;
      set;
    }

    /// <summary>
    /// 図標
    /// </summary>
    public string Icon
    {
      get;
      set;
    }

    /// <summary>
    /// 类型
    /// </summary>
    public SysType Type
    {
      get;
      set;
    }

    /// <summary>
    /// 层级
    /// </summary>
    public int Level
    {
      get;
      set;
    }

    /// <summary>
    /// 上级组ID
    /// </summary>
    public int ParentId
    {
      get;
      set;
    }

    /// <summary>
    /// 排序
    /// </summary>
    public int Sort
    {
      get;
      set;
    }

    /// <summary>
    /// 是否当前
    /// </summary>
    public bool IsCurrent
    {
      get;
      set;
    }

    /// <summary>
    /// 标签
    /// </summary>
    public string Tag
    {
      get;
      set;
    }

    /// <summary>
    /// 默认页
    /// </summary>
    public AuthPage DefaultPage
    {
      get;
      set;
    }

    /// <summary>
    /// 上级组
    /// </summary>
    public AuthGroup Parent
    {
      get;
      set;
    }

    /// <summary>
    /// 下级组
    /// </summary>
    public List<AuthGroup> ChildGroupList
    {
      // No constructor creates ChildGroupList or ChildPageList, so both are null until assigned
      // and must be checked before iterating.
      get;
      set;
    }

    /// <summary>
    /// 包含页
    /// </summary>
    public List<AuthPage> ChildPageList
    {
      get;
      set;
    }
  }
}
