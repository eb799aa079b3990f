#region Namespaces
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB custom yield instruction processor delegate.
	/// </summary>
	public delegate bool GBCustomYieldInstructionProcessor (object instruction, GBCoroutine coroutine, out object result);
}
