/*
 * Runs the reward screen shown when a chest opens, with folder prefabs that animate cards,
 * fragments and skills into view. The host calls Init with its dependencies, a start delay and UI
 * callbacks, and may pass reward results. Start freezes the chest animator until a timer fires,
 * then shows the particles and resumes play. ShowResult picks a folder by the number and kind of
 * rewards, loads it asynchronously, places one element per reward, and subscribes handlers that
 * update the caller's text, hero name and share buttons once the folder's AnimationEnded event
 * fires. The public Show methods load dedicated folders for single hero events, and SkipAnimation
 * jumps the animators to their end state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Audio;
using Elravan.Common;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using RSG;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using Elravan.Locale;

namespace Rambo.Fx.Chest
{
    public class ChestController : MonoBehaviour, IUiEffectController
    {
        /// <summary>
        /// Both the chest and folder animators jump to this state on skip, and SkipAnimation also
        /// checks it to see whether the folder has already finished.
        /// </summary>
        private const string _endAnimStateName               = "EndAnimation";
        /// <summary>
        /// These are keys for synchronous ResourceStorage lookups. The boost-card prefab serves
        /// both ability cards and boost consumables.
        /// </summary>
        private const string _heroCardPath                   = "Gui/Heroes/HeroCard";
        private const string _heroCardFragmentPath           = "Gui/Heroes/HeroCardFragment";
        private const string _heroCardConsumablePath         = "Gui/Heroes/BoostHeroCard";
        private const string _heroSlotSkillPath              = "Gui/Heroes/SkillDescription";
        private const string _heroSkillPath                  = "Gui/Heroes/SkillItem";
        private const string _resourcePath                   = "Gui/Heroes/ResourceCard";

        /// <summary>
        /// This is a global switch read by SkipAnimation. When it is true, a skip still stops the
        /// delay, the particles and the chest sounds and reports true, but the animators keep
        /// playing.
        /// </summary>
        public static bool DisableSkipAnimation = false;

        /// <summary>
        /// The particles stay inactive until the start delay ends. They are destroyed on skip or
        /// when a fused, talented or rare-skill hero is shown.
        /// </summary>
        [SerializeField]
        private GameObject     _particles;
        [SerializeField]
        private AudioMap       _audioMap;
        
        private ISharedLogic _sharedLogic;
        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        private float _delayTime;
        private Timer _delayTimer;
        private Animator _chestAnimator;
        /// <summary>
        /// This is the animator of the most recently instantiated folder. Each InitFolderAnimation
        /// overwrites it, so skipping and speed changes reach only the newest folder.
        /// </summary>
        private Animator _folderAnimator;
        /// <summary>
        /// This speed is applied to folders instantiated later. A folder that finishes loading
        /// while the start delay holds the speed at 0 therefore starts frozen too.
        /// </summary>
        private float _animationSpeed = 1;
        private Action<string> _setText;
        private Action<string> _setHeroName;
        private Action<bool> _showShareButtons;
        private Action<bool> _setModalClickClose;
        private bool _withDrum;
        /// <summary>
        /// This is the folder ShowResult fills. It stays null until the first SetFolder promise
        /// resolves.
        /// </summary>
        private IChest _folder;

        /// <summary>
        /// Maps each folder kind to the asset name passed to InitFolderAnimation.
        /// </summary>
        private readonly Dictionary<FolderType, string> _foldersIds = new Dictionary<FolderType, string>()
        {
            { FolderType.One, "FolderMedal" },
            { FolderType.Two, "FolderSkill" },
            { FolderType.Many, "FolderMedals" },
            { FolderType.Hero, "Folder" },
        };

        /// <summary>
        /// Stores the dependencies and, when results are given, starts loading and filling the
        /// folder right away. Start's SetAnimationSpeed uses the chest animator fetched here, so
        /// Init must run before Start.
        /// </summary>
        public void Init(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager, float delayTime, Action<string> setText, 
            Action<string> setHeroName, Action<bool> showShareButtons, Action<bool> setModalClickClose, bool withDrum = true,
            OpenChestResult[] results = null)
        {
            _chestAnimator = GetComponent<Animator>();
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _delayTime = delayTime;
            _setText = setText;
            _setHeroName = setHeroName;
            _showShareButtons = showShareButtons;
            _setModalClickClose = setModalClickClose;
            _withDrum = withDrum;

            // With null results nothing is shown here, and the caller is expected to use one of
            // the public Show methods instead.
            if(results != null) 
                ShowResult(results);
        }
        
        private void ShowResult(OpenChestResult[] results)
        {
            // An empty array returns before any folder is loaded or any sound is played.
            if (!results.Any()) 
                return;
            
            // One result gives One, two give Two, and three or more give Many. Any hero or hero
            // part overrides this to Hero, so three rewards that include one fragment use the
            // "Folder" prefab.
            var type = FolderType.One;
            if (results.Length > 1)
                type = results.Length == 2 ? FolderType.Two : FolderType.Many;

            if (results.Any(r => r.hero != null
                                 || r.heroPart != null))
                type = FolderType.Hero;

            // The callback ignores the resolved value and works through _folder. That field holds
            // either the newly loaded folder or the existing one when SetFolder resolved null.
            SetFolder(type).Then(_ =>
            {
                for (int i = 0; i < results.Length; i++)
                {
                    var index = i;
                    // The first non-null field decides the reward kind. The index chooses the
                    // container, so the i-th reward lands in the i-th ChestMedal slot, while hero
                    // and hero-part rewards always use container 0.
                    if (results[i].heroAbilityCard != null)
                        ShowHeroAbilityCard(results[index].heroAbilityCard.id, results[index].heroAbilityCard.level, index);
                    else if (results[i].heroBoostConsumable != null)
                        ShowHeroBoostConsumable(results[index].heroBoostConsumable.defId, results[index].heroBoostConsumable.count, index);
                    else if (results[i].hero != null)
                        ShowNewHero(results[index].hero.Value);
                    else if (results[i].heroPart != null)
                    {
                        var heroPart = results[index].heroPart;
                        // The comparison with true also handles an unset addedHero. When the
                        // fragment completed a valid hero, a separate conversion folder is loaded;
                        // otherwise the fragment is shown in the current folder.
                        if(heroPart.result.addedHero == true && heroPart.heroId != null && heroPart.heroId != -1)
                            ShowHeroPartAddedHero(heroPart.heroId.Value);
                        else
                            ShowHeroPart(heroPart.defId, heroPart.amount);
                    }
                    else if (results[i].baseResource != null)
                        ShowResource(results[index].baseResource.type, results[index].baseResource.amount, index);
                    else
                        Tracer.LogError("Unknown chest reward!", TagType.GUI);
                }

                // The sound plays once after all elements are placed. ShowHeroPartAddedHero loads
                // its folder asynchronously, so this sound can start before that folder appears.
                PlaySound();
            });
        }

        /// <summary>
        /// Clears the old folder's AnimationEnded handlers so they cannot fire for the new results.
        /// It returns a promise that resolves to the folder to use, or to null when the current
        /// folder already fits.
        /// </summary>
        private IPromise<IChest> SetFolder(FolderType type)
        {
            if (_folder != null)
                _folder.ClearCallbacks();

            // The cast is null both when there is no folder and when the current folder is a
            // ChestMedal.
            if (type == FolderType.Hero && _folder as ChestFolder == null)
                return InitFolderAnimation<ChestFolder>(_foldersIds[type])
                    .Then<IChest>(folder => _folder = folder);
            
            // Every non-hero type, and a hero type whose folder exists, lands here. A fresh
            // ChestMedal folder is made only for a non-hero type when the current one is not a
            // ChestMedal, so an existing medal folder is reused whatever its id.
            if (type != FolderType.Hero && _folder as ChestMedal == null)
                return InitFolderAnimation<ChestMedal>(_foldersIds[type])
                    .Then<IChest>(folder => _folder = folder);

            // The promise resolves to null, and ShowResult then keeps the existing _folder.
            var promise = new Promise<IChest>();
            promise.Resolve(null);
            return promise;
        }

        /// <summary>
        /// Passes false to the modal-click-close callback. The hero is looked up in self.heroes
        /// only when the animation ends, so it must be in player data by then.
        /// </summary>
        private void ShowNewHero(int heroId)
        {
            _setModalClickClose.Invoke(false);
            
            var cardPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardPath).Asset;
            var card = CreateObject<HeroCardElement>(cardPrefab, _folder.GetContainer(0));
            card.Init(_dataCenter,_sharedLogic, new HeroCardElement.Data.Owned {HeroId = heroId}, _guiManager);
            _folder.AnimationEnded += () =>
            {
                var hero = _sharedLogic.Data.self.heroes[heroId];
                _setHeroName.Invoke(_sharedLogic.Defs.heroes[hero.defId].name.Localize());
                // Passes null as the text while setting the hero name and showing the share
                // buttons.
                _setText.Invoke(null);
                _showShareButtons.Invoke(true);
            };
        }
        
        /// <summary>
        /// Places an ability card in the given container, and shows the ability hint once the
        /// animation ends.
        /// </summary>
        private void ShowHeroAbilityCard(string heroAbilityCardId, int level, int index)
        {
            _setModalClickClose.Invoke(true);
            
            var cardPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardConsumablePath).Asset;
            var card = CreateObject<HeroBoostConsumableElement>(cardPrefab, _folder.GetContainer(index));
            card.SetEnvironment(_sharedLogic);
            card.Init(_sharedLogic.Defs.heroAbilityCards[heroAbilityCardId], heroAbilityCardId, level, isShowMode: true);
            _folder.AnimationEnded += () =>
            {
                _setText.Invoke("abillities_chest_hint".Localize());
            };
        }

        private void ShowHeroBoostConsumable(string consumableId, int count, int index)
        {
            _setModalClickClose.Invoke(true);
            
            var cardPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardConsumablePath).Asset;
            var card = CreateObject<HeroBoostConsumableElement>(cardPrefab, _folder.GetContainer(index));
            card.SetEnvironment(_sharedLogic);
            // A count of 1 or less passes null, so no count is given to the card; a count of 3
            // passes 3.
            int? cardCount = null;
            if(count > 1)
                cardCount = count;
            card.Init(_sharedLogic.Defs.heroBoostConsumables[consumableId], isShowMode: true, count: cardCount);
            _folder.AnimationEnded += () =>
            {
                _setText.Invoke("chest_got_consumable".Localize());
            };
        }

        /// <summary>
        /// No AnimationEnded handler is registered here, so the text stays as other rewards'
        /// handlers set it. The resource prefab is driven through the HeroBoostConsumableElement
        /// component.
        /// </summary>
        private void ShowResource(string resourceType, int amount, int index)
        {
            _setModalClickClose.Invoke(true);
            
            var cardPrefab = ResourceStorage.Instance.Get<GameObject>(_resourcePath).Asset;
            var card = CreateObject<HeroBoostConsumableElement>(cardPrefab, _folder.GetContainer(index));
            card.SetEnvironment(_sharedLogic);
            card.Init(resourceType, amount);
        }

        /// <summary>
        /// Chooses the drum or no-drum sound using the flag from Init, and skips playback if the
        /// map has no sound. The Chest tag lets SkipAnimation stop it.
        /// </summary>
        private void PlaySound()
        {
            //Play effect sound
            var defaultSound = _audioMap.GetSound(_withDrum ? AudioLibrary.OpenChest : AudioLibrary.OpenChestNoDrum);
            if (defaultSound != null)
                AudioSystem.Instance.PlaySound(defaultSound, AudioTags.Chest | AudioTags.Sound);
        }

        /// <summary>
        /// Always places the fragment in container 0 of the current folder.
        /// </summary>
        internal void ShowHeroPart(string defId, int count)
        {
            _setModalClickClose.Invoke(true);
                
            var fragmentPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardFragmentPath).Asset;
            var fragment = CreateObject<HeroCardFragment>(fragmentPrefab, _folder.GetContainer(0));

            var heroDef = _sharedLogic.Defs.heroes[defId];
            fragment.Init(heroDef, count);
            _folder.AnimationEnded += () =>
            {
                // A count of 12 adds the great-luck line first. The remaining need is partCount
                // minus the parts owned, so 50 minus 20 gives 30. A null dictionary or a missing
                // entry counts as 0 owned.
                var fragText = count >= 10 ? "chest_got_parts_great_luck".Localize() + "\n" : string.Empty;
                if (_sharedLogic.Data.self.heroParts != null && _sharedLogic.Data.self.heroParts.TryGetValue(defId, out var pacrtCount))
                    fragText += "chest_got_parts_need_more_for_hero".Localize(
                        heroDef.partCount - pacrtCount);
                else
                    fragText += "chest_got_parts_need_more_for_hero".Localize(
                        heroDef.partCount - 0);

                _setText.Invoke(fragText);
                // The title string is formatted with another localized string as its argument.
                _setHeroName.Invoke("chest_got_parts_title".Localize("chest_got_parts_title_0".Localize()));
            };
        }

        /// <summary>
        /// Loads its own folder instead of going through SetFolder, so that folder is never stored
        /// in _folder and ClearCallbacks never touches it. It shows one fragment in Container1 and
        /// the completed hero card in Container2.
        /// </summary>
        internal void ShowHeroPartAddedHero(int heroId)
        {
            _setModalClickClose.Invoke(false);

            InitFolderAnimation<ChestFolderBoost>("FolderFragmentConvertToCard")
                .Then(folder =>
                {
                    var fragmentPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardFragmentPath).Asset;
                    var hero = _sharedLogic.Data.self.heroes[heroId];
                    var heroDef = _sharedLogic.Defs.heroes[hero.defId];
                    var fragment = CreateObject<HeroCardFragment>(fragmentPrefab, folder.Container1);
                    fragment.Init(heroDef, 1);
                    
                    var cardPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardPath).Asset;
                    var card = CreateObject<HeroCardElement>(cardPrefab, folder.Container2);
                    card.Init(_dataCenter, _sharedLogic, new HeroCardElement.Data.Owned{HeroId = heroId}, _guiManager);
                    
                    folder.AnimationEnded += () =>
                    {
                        _setHeroName.Invoke(heroDef.name.Localize());
                        _showShareButtons.Invoke(true);
                        _setText.Invoke("chest_got_parts_added_hero".Localize());
                    };
                });
        }

        /// <summary>
        /// Loads a dedicated single-card folder for a new rare hero. The name, text and share
        /// buttons are set when that folder's animation ends.
        /// </summary>
        public void ShowNewRareHero(int heroId)
        {
            _setModalClickClose.Invoke(false);
            
            InitFolderAnimation<ChestFolder>("FolderCheateHero")
                .Then(folder =>
                {
                    var hero = _sharedLogic.Data.self.heroes[heroId];
                    var heroDef = _sharedLogic.Defs.heroes[hero.defId];
                    var cardPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardPath).Asset;
                    var card = CreateObject<HeroCardElement>(cardPrefab, folder.GetContainer(0));
                    card.Init(_dataCenter,_sharedLogic, new HeroCardElement.Data.Owned {HeroId = heroId}, _guiManager);
                    
                    folder.AnimationEnded += () =>
                    {
                        _setHeroName.Invoke(heroDef.name.Localize());
                        _showShareButtons.Invoke(true);
                        _setText.Invoke("got_new_rare_hero".Localize());
                    };
                });
        }
        
        /// <summary>
        /// Destroys the particles first and builds the card with AnimateStars set. The stat
        /// animation starts only after the folder's animation ends.
        /// </summary>
        public void ShowFusedHero(int heroId)
        {
            DestroyParticles();
            _setModalClickClose.Invoke(false);
            
            InitFolderAnimation<ChestFolder>("FolderNoAnimation")
                .Then(folder =>
                {
                    var hero = _sharedLogic.Data.self.heroes[heroId];
                    var cardPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardPath).Asset;
                    var card = CreateObject<HeroCardElement>(cardPrefab, folder.GetContainer(0));
                    card.Init(_dataCenter,_sharedLogic, new HeroCardElement.Data.Owned {HeroId = heroId, AnimateStars = true}, _guiManager);
                    
                    folder.AnimationEnded += () =>
                    {
                        _setHeroName.Invoke(_sharedLogic.Defs.heroes[hero.defId].name.Localize());
                        _setText.Invoke("got_fused_hero".Localize());
                        _showShareButtons.Invoke(true);
                        card.AnimateStats();
                    };
                    PlaySound();
                });
        }

        /// <summary>
        /// The skill slot id indexes hero.skillSlots, and that slot's skill and level drive the
        /// description shown in Container2.
        /// </summary>
        public void ShowTalantedHero(int heroId, int skillSlotId)
        {
            DestroyParticles();
            _setModalClickClose.Invoke(false);
            
            InitFolderAnimation<ChestFolderBoost>("FolderTalant")
                .Then(folder =>
                {
                    var hero = _sharedLogic.Data.self.heroes[heroId];
                    var cardPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardPath).Asset;
                    var card = CreateObject<HeroCardElement>(cardPrefab, folder.Container1);
                    card.Init(_dataCenter,_sharedLogic, new HeroCardElement.Data.Owned {HeroId = heroId}, _guiManager);

                    var skillPrefab = ResourceStorage.Instance.Get<GameObject>(_heroSlotSkillPath).Asset;
                    var skill = CreateObject<SkillDescriptionMediator>(skillPrefab, folder.Container2);
                    skill.Init(_sharedLogic, hero.skillSlots[skillSlotId].skillId,
                        hero.skillSlots[skillSlotId].level, isShowText: true);

                    folder.AnimationEnded += () =>
                    {
                        _setHeroName.Invoke(_sharedLogic.Defs.heroes[hero.defId].name.Localize());
                        _setText.Invoke("got_new_talant".Localize());
                        _showShareButtons.Invoke(true);
                    };
                    PlaySound();
                });
        }

        /// <summary>
        /// The card first shows the previous rare skill. ChangeCard rebuilds it without that skill
        /// partway through, and AnimationEnded rebuilds it again so the final card is current even
        /// if ChangeCard never fired. The skill level passed is the hero's fusionCounter.
        /// </summary>
        public void ShowHeroWithRareSkill(int heroId, string prevRareSkill)
        {
            DestroyParticles();
            _setModalClickClose.Invoke(false);

            InitFolderAnimation<ChestFolderBoost>("FolderAbility")
                .Then(folder =>
                {
                    var hero = _sharedLogic.Data.self.heroes[heroId];
                    var cardPrefab = ResourceStorage.Instance.Get<GameObject>(_heroCardPath).Asset;
                    var card = CreateObject<HeroCardElement>(cardPrefab, folder.Container1);
                    card.Init(_dataCenter, _sharedLogic, new HeroCardElement.Data.Owned { HeroId = heroId, PrevRareSkill = prevRareSkill}, _guiManager);

                    var skillPrefab = ResourceStorage.Instance.Get<GameObject>(_heroSkillPath).Asset;
                    var skill = CreateObject<SkillDescriptionMediator>(skillPrefab, folder.Container2);
                    skill.Init(_sharedLogic, hero.rareSkillId, level: hero.fusionCounter);

                    folder.ChangeCard += () =>
                    {
                        card.Init(_dataCenter, _sharedLogic, new HeroCardElement.Data.Owned { HeroId = heroId }, _guiManager);
                    };

                    folder.AnimationEnded += () =>
                    {
                        card.Init(_dataCenter, _sharedLogic, new HeroCardElement.Data.Owned { HeroId = heroId}, _guiManager);
                        _setHeroName.Invoke(_sharedLogic.Defs.heroes[hero.defId].name.Localize());
                        _setText.Invoke("got_new_rare_skill".Localize());
                        _showShareButtons.Invoke(true);
                    };
                    PlaySound();
                });
        }
        
        /// <summary>
        /// Loads the prefab asynchronously and instantiates it under this object. It records the
        /// prefab's Animator, which must exist, and applies the current speed so a folder that
        /// arrives during the start delay stays frozen.
        /// </summary>
        private IPromise<T> InitFolderAnimation<T>(string animationAsset) where T : MonoBehaviour
        {
            return ResourceStorage.Instance.GetPromise<GameObject>(animationAsset).Then<T>(folderPrefab =>
            {
                var folder = folderPrefab.InstantiateInParent<T>(transform);

                _folderAnimator = folder.gameObject.GetComponent<Animator>();
                _folderAnimator.speed = _animationSpeed;

                return folder;
            });
        }
        
        /// <summary>
        /// Centres the pivot and anchors and zeroes the position, so the element sits in the middle
        /// of its container whatever the prefab's own layout is.
        /// </summary>
        private T CreateObject<T>(GameObject prefab, RectTransform parent) where T : MonoBehaviour
        {
            var heroCardObject = prefab.InstantiateInParent<T>(parent);
            var heroCardTransform = (RectTransform)heroCardObject.transform;
            heroCardTransform.pivot = new Vector2(0.5f, 0.5f);
            heroCardTransform.anchorMin = heroCardTransform.anchorMax = new Vector2(0.5f, 0.5f);
            heroCardTransform.anchoredPosition = Vector2.zero;

            return heroCardObject;
        }

        /// <summary>
        /// Unity's null check treats a destroyed object as null, so later calls return early.
        /// Destroy takes effect at the end of the frame.
        /// </summary>
        private void DestroyParticles()
        {
            if(_particles == null)
                return;

            Destroy(_particles.gameObject);   
        }

        /// <summary>
        /// StopDelay runs first, resetting the speed to 1 so frozen animators move again. The
        /// method returns false when no folder exists yet or the folder is already in its end
        /// state, and true otherwise.
        /// </summary>
        public bool SkipAnimation()
        {
            StopDelay();
            DestroyParticles();

            if (_folderAnimator == null
                || _folderAnimator.GetCurrentAnimatorStateInfo(0).IsName(_endAnimStateName))
                return false;
            
            if (!DisableSkipAnimation)
            {
                _chestAnimator.Play(_endAnimStateName);
                _folderAnimator.Play(_endAnimStateName);
            }

            // ChestMedal and ChestFolderBoost derive from ParticlesController, so their particles
            // are stopped here as well.
            var fusionParticleController = _folderAnimator.gameObject.GetComponent<ParticlesController>();
            if (fusionParticleController != null)
            {
                fusionParticleController.StopParticles();
            }

            AudioSystem.Instance.StopSoundsByTags(AudioTags.Chest);

            return true;
        }

        /// <summary>
        /// Stores the speed for future folders and applies it to the chest animator and the current
        /// folder's animator.
        /// </summary>
        private void SetAnimationSpeed(float speed)
        {
            _animationSpeed = speed;
            _chestAnimator.speed = speed;
            if (_folderAnimator != null)
                _folderAnimator.speed = speed;
        }

        /// <summary>
        /// Resets playback to full speed and cancels any pending start timer. The field is then
        /// nulled whether or not a timer existed.
        /// </summary>
        private void StopDelay()
        {
            SetAnimationSpeed(1);
            if (_delayTimer != null)
                Timer.DestroyTimer(ref _delayTimer);
            _delayTimer = null;
        }
          
          /// <summary>
          /// Freezes all animation until the delay ends. The timer then activates the particles, if
          /// they still exist, and restores speed 1.
          /// </summary>
          private void Start()
          {
              SetAnimationSpeed(0);
              _delayTimer = Timer.Create(_delayTime, () =>
              {
                  if(_particles != null)
                      _particles.SetActive(true);
                  
                  SetAnimationSpeed(1);
              });
          }

        /// <summary>
        /// Cancels the start timer so its callback cannot touch this destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            StopDelay();
        }

        /// <summary>
        /// Satisfies the interface's gameObject member with the component's own GameObject.
        /// </summary>
        UnityEngine.GameObject IUiEffectController.gameObject => base.gameObject;

        private enum FolderType
        {
            One,
            Two,
            Many,
            Hero
        }
    }

    /// <summary>
    /// A folder with a single container. GetContainer ignores the index, so several rewards in a
    /// Hero folder all share that one container.
    /// </summary>
    public class ChestFolder : MonoBehaviour, IChest
    {
        [SerializeField] 
        private RectTransform _container;
        
        public event Action AnimationEnded;

        public RectTransform GetContainer(int i)
        {
            return _container;
        }

        public void InvokeAnimationEnded()
        {
            AnimationEnded?.Invoke();
        }

        /// <summary>
        /// Dropping every subscriber lets the controller reuse this folder for new results.
        /// </summary>
        public void ClearCallbacks()
        {
            AnimationEnded = null;
        }
    }

    /// <summary>
    /// This folder has two fixed containers and is not an IChest, so the controller subscribes to
    /// it directly and never stores it in _folder. ChangeCard is used by the rare-skill sequence.
    /// </summary>
    public class ChestFolderBoost : ParticlesController
    {
        public RectTransform Container1;
        public RectTransform Container2;

        public event Action AnimationEnded;
        public event Action ChangeCard;

        public void InvokeAnimationEnded()
        {
            AnimationEnded?.Invoke();
        }

        public void InvokeChangeCard()
        {
            ChangeCard?.Invoke();
        }
    }

    /// <summary>
    /// The index maps directly to the serialized array, so more rewards than containers throws
    /// IndexOutOfRangeException.
    /// </summary>
    public class ChestMedal : ParticlesController, IChest
    {
        [SerializeField] 
        private RectTransform[] _containers;
        
        public event Action AnimationEnded;

        public RectTransform GetContainer(int i)
        {
            return _containers[i];
        }
        
        public void InvokeAnimationEnded()
        {
            AnimationEnded?.Invoke();
        }

        public void ClearCallbacks()
        {
            AnimationEnded = null;
        }
    }
    
    /// <summary>
    /// Exposes three public containers and an AnimationEnded event raised through
    /// InvokeAnimationEnded.
    /// </summary>
    public class FolderFragmentConvertBoost : ParticlesController
    {
        public RectTransform Container1;
        public RectTransform Container2;
        public RectTransform Container3;
        
        public event Action AnimationEnded;

        public void InvokeAnimationEnded()
        {
            AnimationEnded?.Invoke();
        }
    }
}
