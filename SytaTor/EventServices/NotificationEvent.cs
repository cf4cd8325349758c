using System;
using Devart.Shell;

namespace EventServices
{
	/// <summary>
	/// What a notification's click asks of the product.
	/// </summary>
	internal sealed class NotificationPayload
	{
		IProductInfo productInfo;

		public IProductInfo GetProductInfo()
		{
			return productInfo;
		}

		public void SetProductInfo(IProductInfo value)
		{
			productInfo = value;
		}
	}

	/// <summary>
	/// Raised when a notification's click asks the product to act (SubscriptionNotifier).
	/// </summary>
	internal sealed class NotificationEvent
	{
		public event Action<NotificationPayload> Published;

		public void Publish(NotificationPayload payload)
		{
			Action<NotificationPayload> handler = Published;
			if (handler != null)
				handler(payload);
		}
	}
}
