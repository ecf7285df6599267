/*
 * Event with no data; Create returns the instance from the base Get.
 */
using LanroTra.Systems.EventSystem;
namespace LanroTra.Systems.GameStates.Events
{
	public class GamePlayingEndEvent : CustomEvent
	{
		public static GamePlayingEndEvent Create()
		{
			return Get<GamePlayingEndEvent>();
		}
	}
}
