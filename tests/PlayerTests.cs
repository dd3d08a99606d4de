using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void RightArrowRunsAndSpaceJumpsOnlyFromTheGround()
	{
		PlayerController player = null;
		World.Load(() =>
		{
			World.Ground();
			player = Scenes.Player(0, 0.5f);
		});
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		Animator anim = player.GetComponent<Animator>();

		World.Hold("right", 0.5f);
		Assert.Equal(2.5f, player.transform.position.x, 1);
		Assert.Equal(0.5f, player.transform.position.y, 2);
		Assert.True(anim.GetBool("IsGround"));
		Assert.Equal(1f, anim.GetFloat("Speed"));

		World.Hold("left", 0.1f);
		Assert.Equal(-1f, player.transform.localScale.x);

		World.Hold("space", 0.02f);
		Assert.Equal(7f, body.velocity.y, 0);
		Assert.Single(player.GetComponent<AudioSource>().played);
		World.Hold("right", 0.2f);
		Assert.Equal(3f, body.velocity.x);

		float rising = body.velocity.y;
		World.Hold("space", 0.02f);
		Assert.True(body.velocity.y < rising);
		Assert.False(anim.GetBool("IsGround"));
		Assert.Single(player.GetComponent<AudioSource>().played);
	}
}
