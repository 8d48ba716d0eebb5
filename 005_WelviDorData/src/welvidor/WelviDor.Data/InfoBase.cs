using System;

namespace WelviDor.Data
{
  public class InfoBase
  {
    /// <summary>
    /// 构造函数
    /// </summary>
    public InfoBase()
    {
      // The round trip through a millisecond-precision string keeps no ticks finer than a
      // millisecond; DateTime.Now makes the value local time.
      CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff").ToDateTime().Value;
    }

    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreateDate
    {
      get;
      set;
    }
    /// <summary>
    /// 是否删除
    /// </summary>
    public bool IsDelete
    {
      get;
      set;
    }

    /// <summary>
    /// 删除时间
    /// </summary>
    public DateTime? DeleteDate
    {
      get;
      set;
    }
  }
}
