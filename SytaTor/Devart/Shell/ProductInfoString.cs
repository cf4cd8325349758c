/*
 * Names the product text values a product info can return and the kinds of build a product can be.
 */
namespace Devart.Shell
{
	public enum ProductInfoString
	{
		ProductName,
		FullProductName,
		ProductNameTop,
		Edition,
		Copyrights,
		HomeUrl,
		ProductHomeUrl,
		ProductForumUrl,
		OrderUrl,
		FeedbackUrl,
		SupportUrl,
		SupportEmail,
		BlogUrl,
		DocumentationUrl,
		UpdateURL,
		UDProductHomeUrl,
		UDProductSupportAndFeedback,
		BackStageTopColor
	}

	public enum BuildType
	{
		Release,
		Beta,
		Alpha
	}
}
