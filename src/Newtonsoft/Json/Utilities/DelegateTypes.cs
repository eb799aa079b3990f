/*
 * Three delegate signatures: a parameterless object factory, a generic creator, and a call on a
 * target with arguments.
 */
namespace Newtonsoft.Json.Utilities
{
    public delegate object D1();
  
  #region JsonTypeReflector
  internal delegate T Creator<T>();
  #endregion

  #region CollectionUtils

  internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
  #endregion
    
}
