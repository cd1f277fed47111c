namespace ZenmeMex.Common.Business
{
	public class TBaseCommon
	{
		/// <summary>
		/// The module asking for a connection; its name is what the usage list records.
		/// </summary>
		public enum ProductModule
		{
			ProductModule_None,
			ProductModule_Inspector
		}
	}
}
