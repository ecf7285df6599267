/*
 * Keeps one active game state, picked by type from a serialized list of state assets. Each switch
 * stops the old state before it starts the new one. The Start, Pause, Resume, Win and Fail calls
 * go through MoveToState, which runs a MEC coroutine: won and failed switches wait half a second,
 * others wait zero seconds, and then MoveToStateInstantly does the swap. The counters, the
 * new-user flag and a stack of state types are saved. PreSave cuts that stack down to the current
 * type, and Initialize restores from its top or falls back to the initial state.
 */
using System;
using System.Collections.Generic;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Save;
using MEC;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.GameStates
{
	[DisallowMultipleComponent]
	[DefaultExecutionOrder(-997)]
	public partial class GameStateSystem : BaseSystem<GameStateSystem>
	{
		/// <summary>
		/// List order matters: a type that is not found resolves to index 0, so the first entry
		/// acts as the default and must exist.
		/// </summary>
		[SerializeField] private List<BaseGameState> gameStates;
		[SerializeField] private bool useHistoryForInitialState;

		/// <summary>
		/// Backing field shared by the public CurrentGameState and the private currentGameState
		/// property.
		/// </summary>
		private BaseGameState _currentGameState;
		
		[SavedAs("Galnono.Game.GamesStarted")]
		private int gamesStarted;
		
		[SavedAs("Galnono.Game.GamesWon")]
		private int gamesWon;
		
		[SavedAs("Galnono.Game.GamesFailed")]
		private int gamesFailed;
		
		[SavedAs("Galnono.Game.IsNewUser")]
		private bool isNewUser;
		
		/// <summary>
		/// After PreSave this stack holds exactly one type, the one current at save time, and that
		/// type may be null if no state was active.
		/// </summary>
		[SavedAs("Galnono.Game.History")]
		private Stack<Type> gameStateHistory;
		
		public BaseGameState CurrentGameState{ get => _currentGameState; set => _currentGameState = value; }
		public int GamesStarted { get => gamesStarted; private set => gamesStarted = value; }
		public int GamesWon { get => gamesWon; private set => gamesWon = value; }
		public int GamesFailed { get => gamesFailed; private set => gamesFailed = value; }
		public bool IsNewUser { get => isNewUser; set => isNewUser = value; }
		public bool IsGameInitialState => CurrentGameState is GameInitialState;
		public bool IsGamePlaying => CurrentGameState is GamePlayingState;
		public bool IsGamePaused => CurrentGameState is GamePausedState;
		public bool IsGameWon => CurrentGameState is GameWonState;
		public bool IsGameFailed => CurrentGameState is GameFailedState;
		
		public Stack<Type> GameStateHistory { get =>  gameStateHistory; set => gameStateHistory = value; }

		private BaseGameState currentGameState { get => _currentGameState; set => _currentGameState = value; }

		public override void Initialize()
		{
			base.Initialize();
			
			RegisterToEvents();
			InitializeState();
		}

		public override void DeInitialize()
		{
			base.DeInitialize();
			UnregisterFromEvents();
		}

		private void RegisterToEvents()
		{
			EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
		}
		
		private void UnregisterFromEvents()
		{
			EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
		}
		
		private void InitializeState()
		{
			// A missing or empty history gets a new stack, and the initial state then starts with
			// force true, so it restarts even if it is already current.
			if (GameStateHistory == null || GameStateHistory.Count == 0)
			{
				GameStateHistory = new Stack<Type>();
				// With no saved history, this keeps an already assigned state instead of forcing
				// the initial one; with no state assigned yet, the initial one starts.
				if(useHistoryForInitialState && CurrentGameState != null && TryGetGameState(CurrentGameState.GetType()) != null) return;

				MoveToStateInstantly(typeof(GameInitialState), true);
			}
			else
			{
				// Force is false here, so if the saved type matches the state already current,
				// nothing stops or restarts.
				MoveToStateInstantly(GameStateHistory.Peek(), false);
			}
		}
		
		public override void PreSave()
		{
			base.PreSave();
			
			// Example: history [Ready] with Playing current; the push gives [Playing, Ready], and
			// the trim below leaves [Playing].
			GameStateHistory.Push(CurrentGameState?.GetType());

			ClearHistoryExceptLastOne();
		}

		private void OnLevelLoaded(LevelLoadedEvent levelLoadedEvent)
		{
			// Every level load zeroes the three counters and clears the new-user flag.
			gamesStarted = 0;
			gamesWon = 0;
			gamesFailed = 0;
			isNewUser = false;
		}
		
		private void ClearHistoryExceptLastOne()
		{
			// With zero or one entry there is nothing to trim; this also keeps Pop from running on
			// an empty stack.
			if (gameStateHistory.Count <= 1) return;

			Type lastState = gameStateHistory.Pop();
			gameStateHistory.Clear();
			gameStateHistory.Push(lastState);
		}
		
		public void StartGame()
		{
			MoveToState(typeof(GameReadyState));
		}
		
		public void PauseGame()
		{
			MoveToState(typeof(GamePausedState));
		}
		
		public void ResumeGame()
		{
			MoveToState(typeof(GamePlayingState));
		}
		
		public void WinGame()
		{
			MoveToState(typeof(GameWonState));
		}
		
		public void FailGame()
		{
			MoveToState(typeof(GameFailedState));
		}

		public void MoveToState(Type nextState,bool force = false)
		{
			// Each call starts its own coroutine and does not cancel any that are pending, so
			// after a WinGame call, a ResumeGame call made within the 0.5 s delay is applied
			// first.
			float delay = (nextState == typeof(GameWonState) || nextState == typeof(GameFailedState)) ? 0.5f : 0f;
			Timing.RunCoroutine(MoveToStateCoroutine(delay,nextState,force));
		}

		private IEnumerator<float> MoveToStateCoroutine(float delay, Type nextState,bool force)
		{
			yield return Timing.WaitForSeconds(delay);
			MoveToStateInstantly(nextState,force);
		}
		
		private void MoveToStateInstantly(Type nextState,bool force)
		{
			// Switching to the type already current does nothing unless forced; for example,
			// PauseGame while paused is a no-op.
			if(CurrentGameState?.GetType() == nextState && !force) return;

			// The lookup runs before the old state stops; an unknown type logs a warning and
			// resolves to the first list entry.
			BaseGameState nextGameState = TryGetGameState(nextState);
			
			// The old state is stopped before the field changes, so its stop hook still runs while
			// it is current, and the new state starts only after it has become current.
			CurrentGameState?.StopState();
			currentGameState = nextGameState;
			CurrentGameState?.StartState();
		}

		private BaseGameState TryGetGameState(Type gameStateType)
		{
			int index = GetGameStateIDX(gameStateType);
			// The conditional relies on Unity's implicit bool conversion, so an unassigned or
			// destroyed entry gives null.
			return gameStates[index] ? gameStates[index] : null;
		}
		
		[Obsolete("Use GetGameState(Type) instead.")]
		private int GetGameStateIDX(Type gameStateType)
		{
			for (int i = 0; i < gameStates.Count; i++)
			{
				// Only an exact type match counts: a subclass of the requested type does not
				// match, and the first matching entry wins.
				if (gameStates[i].GetType() == gameStateType)
				{
					return i;
				}
			}
			
			Debug.LogWarning("Could not find state: " + gameStateType + " in the game states list. Returning 0-inital state");
			return 0;
		}
		
		/// <summary>
		/// Returns the entry itself rather than an index, falling back to the first entry when no
		/// exact type matches.
		/// </summary>
		private BaseGameState GetGameState(Type gameStateType)
		{
			foreach (BaseGameState state in gameStates)
			{
				if (state.GetType() == gameStateType)
				{
					return state;
				}
			}
			
			Debug.LogWarning("Could not find state: " + gameStateType + " in the game states list. Returning inital state");
			return gameStates[0];
		}

		private void ResetHistory()
		{
			gameStateHistory.Clear();
		}
		
		private void LogHistory()
		{
			// Copying a Stack enumerates it from top to bottom, so the most recent type is logged
			// first.
			List<Type> tempStack = new List<Type>(gameStateHistory);
			foreach (var type in tempStack)
			{
				Debug.LogWarning("History: "+type);
			}
		}
	}
}
