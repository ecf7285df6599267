/*
 * Builds a bonus level as a coroutine: an optional start ramp, one randomly picked level generator
 * with the level end attached, an optional debug splitter and an optional level support. With
 * random levels enabled, it keeps adding pooled parts and checks candidate path points against
 * _levelCheck.dictionaryData. Rejected parts are swapped for a raised start-ramp obstacle, and
 * _path and _levelProperties are trimmed. Otherwise it places the configured level splitter and
 * pushes the ground position past it.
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
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelController
{
	public partial class BonusLevelController : BaseLevelController<BonusLevelData>
	{
		protected override IEnumerator GenerateLevel()
		{
			// Generate Start Ramp
			if (_config.StartRampGenerator != null)
			{
				_currentStartRampProps = LeanPool.Spawn(_config.StartRampGenerator, _levelStartPoint).GetComponent<BaseLevelProperties>();
			}
			// Ground starts just past the start ramp, if any. The ramp length is cast to int, so a
			// length of 12.7 with an offset of 2 gives z = 14.
			_groundSpawnPosition = Vector3.forward * ((_currentStartRampProps ? (int)_currentStartRampProps.Data.LevelLength : 0) + LevelLengthOffset);
			// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
			// Length - 1.
			int selectedLevel = UnityEngine.Random.Range(0, _config.AvailableLevelGenerators.Length);
			var config = _config.AvailableLevelGenerators[selectedLevel];
			var levelProps = LeanPool.Spawn(config, _levelParent.position, Quaternion.identity, _levelParent).GetComponent<BaseLevelProperties>();
			_levelProperties.Add(levelProps);
			yield return new WaitForEndOfFrame();

			yield return new WaitForEndOfFrame();
			// Generate Level End
			_levelEnd = Instantiate(_levelData.LevelEnd, _levelProperties[^1].transform);
			if (_GameVariables.DebuggingMethod == DebuggingMethod.SPLITTER_LEVEL)
			{
				Debug.Log("Generate level splitters");
				_levelSplitters = LeanPool.Spawn(_levelData.LevelSplitter, _path[1][2]+Vector3.left + Vector3.forward * 4f, Quaternion.identity, transform);
				var levelSplitters = _levelSplitters.GetComponent<LevelSplitter>();
				var avLevels = levelSplitters.AvailableLevelGenerators;
				// Each prefab entry in AvailableLevelGenerators is replaced by the properties of
				// its spawned instance under ProceduralLevel. After this loop, the array refers to
				// scene objects.
				for (int i = 0; i < avLevels.Length; i++)
				{
					var generatedLevelProps = LeanPool.Spawn(avLevels[i], _levelParent.position, Quaternion.identity, levelSplitters.ProceduralLevel);
					avLevels[i] = generatedLevelProps.GetComponent<BaseLevelProperties>();
				}
				levelSplitters.LevelChoice = _GameVariables.LevelSplitChoice;
			}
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
					int currentLevelCount = UnityEngine.Random.Range(_config.AvailableLevelCounts.x,_config.AvailableLevelCounts.y);
					Debug.Log("isLevelGenerated " + _pathAdditiveVectorCount);
					for (int i = 0; i < currentLevelCount; i++)
					{
						_pathAdditiveVectorCount = _path.Last().Length;
						// Unlike the default controller, every trap part is generated with the
						// last argument true and the list is not cleared. The traps are therefore
						// generated again on every pass that reaches here, and only the last
						// returned generator is kept.
						List<(LevelPartType, int)> trapsList = _currentStartRampProps.Data.LevelPartsTrapsList;
						if (trapsList.Count > 0)
						{
							foreach (var trap in trapsList)
							{
								_randomlySelectedLevelGenerator = GenerateLevelFromPool(trap.Item1, trap.Item2, _levelParent.position, _levelParent,true);
							}
						}
						else
						{
							_randomlySelectedLevelGenerator = GenerateLevelFromPool(LevelPartType.NORMAL, UnityEngine.Random.Range(0, _availableLevels[0].Count),
								_levelParent.position, _levelParent);
						}
						Vector3[] checkPath = null;
						// One candidate point per possible path addition: the first point of the
						// newest path entry plus that addition.
						checkPath = new Vector3[_randomlySelectedLevelGenerator.Data.PossiblePathAddiions.Length];
						for (int j = 0; j < _randomlySelectedLevelGenerator.Data.PossiblePathAddiions.Length; j++)
						{
							checkPath[j] += _path.Last()[0] + _randomlySelectedLevelGenerator.Data.PossiblePathAddiions[j];
							if (_path.Count >= 4)
							{
								int a = _randomlySelectedLevelGenerator.Data.PossiblePathAddiions.Length - 2;
								int b = _randomlySelectedLevelGenerator.Data.PossiblePathAddiions.Length - 3;
								// b is a minus 1, so the second test holds whenever the first
								// does. Both need the newest path entry to have at least
								// PossiblePathAddiions.Length + 1 points.
								if (a + 2 < _path.Last().Length && b + 2 < _path.Last().Length)
								{
									_pathAdditiveVectorCountTemp = 4;
									edgeHit = false;
									CheckForEdgeAttachmentAndRedirect(a);
								}
							}
							// Without braces, the else below belongs to the ContainsKey test. When
							// this outer condition is false, neither branch runs and
							// obstacleAvailable keeps its previous value.
							if (j == 0 || _path[^2][^1] != _path[^3][^1])
								if (_levelCheck.dictionaryData.ContainsKey(checkPath[j]))
								{
									// A taken point shuffles the additions, swaps the newest part
									// for a start-ramp obstacle raised by BaseY and lifts
									// _levelProperties[2] by YOffset. It then drops the newest
									// path and part entries, which needs at least three parts in
									// the list.
									_randomlySelectedLevelGenerator.Data.PossiblePathAddiions = _randomlySelectedLevelGenerator.Data.PossiblePathAddiions.OrderBy(x =>
										UnityEngine.Random.value).ToArray();
									LeanPool.Despawn(_levelProperties.Last().gameObject);
									_currentObstacleProps = LeanPool.Spawn(_config.StartRampGenerator, _path.Last()[0] + new Vector3(0, _config.BaseY, 0), Quaternion.identity,_levelParent);
									if (_currentStartRampProps != null)
									{
										LeanPool.Despawn(_currentStartRampProps.gameObject);
									}
									_levelProperties[2].transform.position += new Vector3(0,_config.YOffset,0);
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

								// abc gets the random range index and 1. True keeps the part and
								// sets _selectionCounter to the addition count. False runs
								// HandleFallBackLevel and then the same teardown as a taken point,
								// without the shuffle.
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
									_currentObstacleProps = LeanPool.Spawn(_config.StartRampGenerator, _path.Last()[0] + new Vector3(0, _config.BaseY, 0), Quaternion.identity,_levelParent);
									if (_currentStartRampProps != null)
									{
										LeanPool.Despawn(_currentStartRampProps.gameObject);
									}
									_levelProperties[2].transform.position += new Vector3(0,_config.YOffset,0);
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
							// Leaves the for loop, so the while loop starts a new pass with a
							// fresh random level count.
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
				// activating each part on the way. For example, lengths 20 and 30 give z = 51.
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

				// The splitter goes one unit left of the third point of the third path entry,
				// shifted by the ground position computed after the start ramp.
				var selectedSplitter = LeanPool.Spawn(_config.LevelSplitter, _path[2][2]+Vector3.left + _groundSpawnPosition, Quaternion.identity, transform);
				var levelSplitters = selectedSplitter.GetComponent<LevelSplitter>();
				var avLevels = levelSplitters.AvailableLevelGenerators;
				for (int i = 0; i < avLevels.Length; i++)
				{
					var generatedLevelProps = LeanPool.Spawn(avLevels[i], _levelParent.position, Quaternion.identity, levelSplitters.ProceduralLevel);
					avLevels[i] = generatedLevelProps.GetComponent<BaseLevelProperties>();
				}
				levelSplitters.LevelChoice = _GameVariables.LevelSplitChoice;
				// The ground advances by the splitter's procedural length plus LevelLengthOffset.
				// For example, 40 and 2 move z from 14 to 56.
				_groundSpawnPosition.z += levelSplitters.ProceduralLevelLength + LevelLengthOffset;
				_levelProperties.Add(selectedSplitter.GetComponent<BaseLevelProperties>());
			}
		}
	}
}
