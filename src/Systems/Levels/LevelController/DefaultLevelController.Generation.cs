/*
 * Builds a regular level as a coroutine: an optional start ramp, the level data's ground pieces
 * laid end to end, the level end attached to the last piece and an optional level support. With
 * random levels enabled, it adds pooled parts: the start ramp's trap list once, then NORMAL parts.
 * Candidate path points are checked against _levelCheck.dictionaryData, and rejected parts are
 * replaced with a raised start-ramp obstacle. Otherwise it spawns every configured level generator
 * and advances the ground position by their spacing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Utility.Extentions;
using LanroTra.Systems.Informant;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.LevelGenerator;
using Lean.Pool;
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelController
{
    public partial class DefaultLevelController : BaseLevelController<LevelData>
    {
        protected override IEnumerator GenerateLevel()
        {
            // Generate Start Ramp
            if (_config.StartRampGenerator != null)
            {
                _currentStartRampProps = LeanPool.Spawn(_config.StartRampGenerator, _levelStartPoint).GetComponent<BaseLevelProperties>();
            }
            _groundSpawnPosition = Vector3.forward * ((_currentStartRampProps ? (int)_currentStartRampProps.Data.LevelLength : 0) + LevelLengthOffset);

            // Generate Ground
            foreach (var groundGenerator in _levelData.GroundGenerators)
            {
                var go = LeanPool.Spawn(groundGenerator, _groundSpawnPosition, Quaternion.identity, transform);
                _levelProperties.Add(go.GetComponent<BaseLevelProperties>());
                // Each piece starts where the previous one ended, plus LevelLengthOffset. For
                // example, from z = 14, a 30-long piece with offset 2 puts the next piece at z =
                // 46.
                _groundSpawnPosition.z += groundGenerator.LevelLength + LevelLengthOffset;
            }

            yield return new WaitForEndOfFrame();

            yield return new WaitForEndOfFrame();
            
            // Generate Level End
            _levelEnd = Instantiate(_levelData.LevelEnd, _levelProperties[^1].transform);
            
            if (_config.LevelSupportGenerator != null)
            {
                _levelSupport = LeanPool.Spawn(_config.LevelSupportGenerator, Vector3.forward * (_config.LevelSupportGenerator.LevelLength + LevelLengthOffset),
                                               Quaternion.identity, transform);
            }
            yield return new WaitForEndOfFrame();

			if (_GameVariables.EnableRandomLevels)
			{
				Debug.Log("Generate Random levels");
				bool isLevelGenerated = false;
				while (!isLevelGenerated)
				{
					yield return null;
					int currentLevelCount = UnityEngine.Random.Range(_config.AvailableLevelCounts.x, _config.AvailableLevelCounts.y);
					Debug.Log("isLevelGenerated " + _pathAdditiveVectorCount);
					for (int i = 0; i < currentLevelCount; i++)
					{
						_pathAdditiveVectorCount = _path.Last().Length;
						List<(LevelPartType, int)> trapsList = _currentStartRampProps.Data.LevelPartsTrapsList;
						if (trapsList.Count > 0)
						{
							for (var index = 0; index < trapsList.Count; index++)
							{
								var trap = trapsList[index];
								// Only the last trap in the list is generated with the final
								// argument true, and the generator returned for it is the one
								// kept.
								_randomlySelectedLevelGenerator = GenerateLevelFromPool(trap.Item1, trap.Item2, _levelParent.position, _levelParent, index == trapsList.Count - 1);
							}

							// This empties the start ramp data's own list, so later iterations
							// take the NORMAL branch.
							trapsList.Clear();
						}
						else
						{
							_randomlySelectedLevelGenerator = GenerateLevelFromPool(LevelPartType.NORMAL, UnityEngine.Random.Range(0, _availableLevels[0].Count),
								_levelParent.position, _levelParent);
						}
						Vector3[] checkPath = null;
						checkPath = new Vector3[_randomlySelectedLevelGenerator.Data.PossiblePathAddiions.Length];
						for (int j = 0; j < _randomlySelectedLevelGenerator.Data.PossiblePathAddiions.Length; j++)
						{
							// Candidate point for addition j: the first point of the newest path
							// entry plus that addition.
							checkPath[j] += _path.Last()[0] + _randomlySelectedLevelGenerator.Data.PossiblePathAddiions[j];
							if (_path.Count >= 4)
							{
								int a = _randomlySelectedLevelGenerator.Data.PossiblePathAddiions.Length - 2;
								int b = _randomlySelectedLevelGenerator.Data.PossiblePathAddiions.Length - 3;
								// b is a minus 1, so this needs the newest path entry to have more
								// points than there are possible additions.
								if (a + 2 < _path.Last().Length && b + 2 < _path.Last().Length)
								{
									_pathAdditiveVectorCountTemp = 4;
									edgeHit = false;
									CheckForEdgeAttachmentAndRedirect(a);
								}
							}
							if (_GameVariables.DebuggingMethod == DebuggingMethod.LOG_VERBOSE)
							{
								Debug.Log(j + ",<b><color=orange>CHECKING APIS</color> </b>" + _path.Last()[0] + ", " +
								          _randomlySelectedLevelGenerator.Data.PossiblePathAddiions[j]
								          + ", Count: " + _path.Count);
							}
							// The else below pairs with the ContainsKey test. If this outer check
							// fails, obstacleAvailable is left unchanged for this candidate.
							if (j == 0 || _path[^2][^1] != _path[^3][^1])
								if (_levelCheck.dictionaryData.ContainsKey(checkPath[j]))
								{
									// Rejection path: shuffle the additions, replace the newest
									// part with a start-ramp obstacle raised by BaseY and lift
									// _levelProperties[2] by YOffset. It then drops the newest
									// path and part entries, which needs at least three parts at
									// this point.
									_randomlySelectedLevelGenerator.Data.PossiblePathAddiions = _randomlySelectedLevelGenerator.Data.PossiblePathAddiions.OrderBy(x =>
										UnityEngine.Random.value).ToArray();
									LeanPool.Despawn(_levelProperties.Last().gameObject);

									_currentObstacleProps = LeanPool.Spawn(_config.StartRampGenerator, _path.Last()[0] + new Vector3(0, _config.BaseY, 0),
										Quaternion.identity, _levelParent);
									if (_currentStartRampProps != null)
									{
										LeanPool.Despawn(_currentStartRampProps.gameObject);
									}
									_levelProperties[2].transform.position += new Vector3(0, _config.YOffset, 0);
									_path.RemoveLast();
									_levelProperties.RemoveLast();
									Debug.Log("<color=red>PATH LAST 2</color>" + _levelParent.position + ", " + _levelProperties.Last().transform.position);
									_randomlySelectedLevelGenerator.obstacleAvailable = true;
									break;
								}
								else
								{
									_randomlySelectedLevelGenerator.obstacleAvailable = false;	
								}
						}
						if (!_randomlySelectedLevelGenerator.obstacleAvailable)
						{
							i++;
							if (_path.Last().Length > 0)
							{
								Vector3[] selectedLevelRangeValues = _randomlySelectedLevelGenerator.Data.PossiblePathAdditionToMakeRange;
								int randomRangeValue = UnityEngine.Random.Range(0, selectedLevelRangeValues.Length);
								Debug.Log("<color=red>CHECKING RANGE</color>" + selectedLevelRangeValues[randomRangeValue]);

								// True keeps the part and sets _selectionCounter to the addition
								// count. False runs HandleFallBackLevel and then the same teardown
								// as a taken point, without the shuffle.
								bool e = abc(randomRangeValue, 1);

								Debug.Log("<color=red>e</color>" + e);
								if (e)
								{
									_selectionCounter = _randomlySelectedLevelGenerator.Data.PossiblePathAddiions.Length;
								}
								else
								{
                                    HandleFallBackLevel();

                                    _randomlySelectedLevelGenerator.obstacleAvailable = false;
									LeanPool.Despawn(_levelProperties.Last().gameObject);
									_currentObstacleProps = LeanPool.Spawn(_config.StartRampGenerator, _path.Last()[0] + new Vector3(0, _config.BaseY, 0),
										Quaternion.identity, _levelParent);
									if (_currentStartRampProps != null)
									{
										LeanPool.Despawn(_currentStartRampProps.gameObject);
									}
									_levelProperties[2].transform.position += new Vector3(0, _config.YOffset, 0);
									_path.RemoveLast();
									_levelProperties.RemoveLast();
									Debug.Log("<color=red>PATH LAST</color>" + _levelParent.position + ", " + _levelProperties.Last().transform.position);
									break;
								}
							}
							else
							{
								_randomlySelectedLevelGenerator.obstacleAvailable = false;
							}
							// Leaves the for loop, so the while loop starts over with a new random
							// level count.
							break;
						}
						if (i == currentLevelCount)
						{
							isLevelGenerated = true;
							break;
						}
					}
				}

				// Rebuilds the ground position as one unit forward plus each part's length,
				// activating each part. For example, lengths 20 and 30 give z = 51.
				_groundSpawnPosition = Vector3.forward;
				foreach (var generator in _levelProperties)
				{
					generator.gameObject.SetActive(true);

					_groundSpawnPosition += generator.Data.LevelLength * Vector3.forward;
				}
			}
			else
			{
				Debug.Log("Generate predefined levels");
				for (var index = 0; index < _config.AvailableLevelGenerators.Length; index++)
				{
					var selectedLevel = _config.AvailableLevelGenerators[index];
					var availableProps = LeanPool.Spawn(selectedLevel, _levelParent.position, Quaternion.identity, _levelParent).GetComponent<BaseLevelProperties>();
					_levelProperties.Add(availableProps);
					// Every generator but the last advances the ground by
					// SpecificObstacleRampOffset, and the last by its own length, cast to int. For
					// example, three generators with offset 10 and last length 25.7 add 10 + 10 +
					// 25 = 45.
					var levelLength = index == _config.AvailableLevelGenerators.Length - 1 ? availableProps.Data.LevelLength : _config.SpecificObstacleRampOffset;
					_groundSpawnPosition += Vector3.forward * (int)levelLength;
				}
			}
		}
	}
}
