/*
 * Holds one avatar image URL in the avatar_url property.
 */
namespace TumblrLight.Models
{
	public class AvatarUrl
	{
		public string avatar_url { get; set; }
	}
}
