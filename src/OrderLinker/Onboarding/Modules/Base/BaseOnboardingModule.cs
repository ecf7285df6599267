using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Onboarding.Commands.Base;
using LanroTra.OrderLinker.Onboarding.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Save;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Modules.Base
{
    /// <summary>
    /// Runs an ordered list of commands and stores progress under the concrete type name. When
    /// every command has run, it announces completion through the event broker.
    /// </summary>
    public abstract class BaseOnboardingModule
    {
        protected internal List<IOnboardingCommand> _commands = new List<IOnboardingCommand>();
        protected int _completedCommandsCount;
        
        private bool _isSetAsRestarted;
        private SaveSystem _saveSystem;
        
        protected string OnboardingCompletedCommandsKey => this.GetType().ToString();
        protected SaveSystem SaveSystem => _saveSystem ??= SaveSystem.Instance;
        public abstract string OnboardingSaveIdKey { get; }
     
        protected abstract void CreateCommands();
        
        /// <summary>
        /// Drops the first _completedCommandsCount commands. That count must not exceed
        /// _commands.Count, or RemoveRange throws.
        /// </summary>
        private void RemoveCompletedCommands()
        {
            _commands.RemoveRange(0, _completedCommandsCount);
            _completedCommandsCount = 0;
        }
        
        /// <summary>
        /// Must run after CreateCommands, because it trims the list that method builds.
        /// </summary>
        protected void ReadCompletedCommands()
        {
            _completedCommandsCount = SaveSystem.Get(OnboardingCompletedCommandsKey, 0);
            RemoveCompletedCommands();
        }

        protected void SaveCompletedCommands()
        {
            _completedCommandsCount++;
            // One more command done, counted across runs.
            SaveSystem.Set(OnboardingCompletedCommandsKey, SaveSystem.Get(OnboardingCompletedCommandsKey, 0) + 1);
        }
        
        protected void SetModuleAsCompleted()
        {
            EventManager.Send(OnboardingModuleMarkedAsCompletedEvent.Create(OnboardingSaveIdKey));
        }
        
        /// <summary>
        /// Builds the commands and drops the ones saved as done.
        /// While the restart flag is set, commands are skipped until the index matches the stored
        /// count, and the first command is never the match. Progress is saved after each command,
        /// and the completion event is published only after the loop ends.
        /// </summary>
        public async UniTask Execute(System.Threading.CancellationToken cancellationToken)
        {
            CreateCommands();
            ReadCompletedCommands();
            foreach (var command in _commands)
            {
                // IndexOf is a linear search and returns the first match, so a command instance
                // added twice reports its first index.
                var commandIndex = _commands.IndexOf(command);
                if (_isSetAsRestarted)
                {
                    if (commandIndex != 0 &&
                        commandIndex == _completedCommandsCount)
                    {
                        _completedCommandsCount = 0;
                        _isSetAsRestarted = false;
                    }
                    else
                    {
                        continue;
                    }
                }
                await command.Execute();
                SaveCompletedCommands();
            }
            SetModuleAsCompleted();
        }
    }
}
