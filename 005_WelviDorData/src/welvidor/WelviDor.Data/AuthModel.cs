using System.Collections.Generic;

namespace WelviDor.Data
{
  /// <summary>
  /// All three lists are null until assigned; no constructor fills them.
  /// </summary>
  public class AuthModel
  {
    /// <summary>
    /// 组集合
    /// </summary>
    public List<AuthGroup> GroupList
    {
      get;
      set;
    }

    /// <summary>
    /// 页集合
    /// </summary>
    public List<AuthPage> PageList
    {
      get;
      set;
    }

    /// <summary>
    /// 步集合
    /// </summary>
    public List<AuthAction> ActionList
    {
      get;
      set;
    }
  }
}
