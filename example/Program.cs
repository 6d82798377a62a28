// The engine's part for the main level: objects made and their fields set as the scene sets them,
// frames run, and the hero's fist delivered to each enemy soldier.
using System;
using UnityEngine;
using UnityEngine.UI;

// Tags the object before parenting it; new GameObject has already added it to the scene list that
// Find searches.
GameObject Make(string name, string tag = "Untagged", Transform parent = null)
{
    var made = new GameObject(name) { tag = tag };
    made.transform.parent = parent;
    return made;
}

// AddComponent runs a script's Awake at once, so fields set afterwards are missing in Awake but
// present by Start, which waits for the first frame.
var audio = Make("AudioManager").AddComponent<AudioManager>();
audio.gameObject.AddComponent<AudioSource>();
audio.LevelCompleteSound = new AudioClip { name = "LevelComplete" };

var game = Make("GameManager").AddComponent<GameManager>();
game.timerLabel = Make("TimerLabel").AddComponent<Text>();
game.youWin = Make("YouWin");
game.youLose = Make("YouLose");
game.Controls = Make("Controls");
game.controls2 = Make("Controls2");
game.WeaponChangeButton = Make("WeaponChangeButton");
// Both start hidden; the final lines judge the level by youWin's activeSelf.
game.youWin.SetActive(false);
game.youLose.SetActive(false);
game.time = 125;
game.time2 = 125;

var hero = Make("Hero", "Player");
hero.AddComponent<Rigidbody>();
hero.AddComponent<Animator>();
var human = hero.AddComponent<HumanScript>();
human.punch = Make("Fist", "Punch", hero.transform);
human.punch.AddComponent<Collider>();

var mainCam = Make("MainCamera");
var deathCam = Make("DeathCamera");
deathCam.SetActive(false);

var enemies = new EnemyScript[2];
for (int i = 0; i < enemies.Length; i++)
{
    var soldier = Make("Soldier" + (i + 1));
    soldier.transform.position = new Vector3(i * 2, 0, 3);
    soldier.AddComponent<Rigidbody>();
    soldier.AddComponent<Animator>();
    soldier.AddComponent<bl_MiniMapItem>();
    enemies[i] = soldier.AddComponent<EnemyScript>();
    enemies[i].character = hero;
    enemies[i].Surrender = Make("Surrender", "Surrender", soldier.transform);
    enemies[i].Camerax = deathCam;
    enemies[i].MainCam = mainCam;
}

// Four half-second frames move the clock 2 seconds at time scale 1, running Start on the first.
for (int frame = 0; frame < 4; frame++)
    Time.RunFrame(0.5f);
Console.WriteLine("Timer: " + game.timerLabel.text);

human.Punch();
foreach (var enemy in enemies)
{
    // Goes to each soldier script with an OnTriggerEnter taking at most one parameter, passing the
    // fist's collider.
    enemy.gameObject.SendMessage("OnTriggerEnter", human.punch.GetComponent<Collider>());
    Console.WriteLine(enemy.gameObject.name + " down: " + enemy.death);
}

// Six more frames add 3 seconds, 5 in all.
for (int frame = 0; frame < 6; frame++)
    Time.RunFrame(0.5f);
Console.WriteLine("Timer: " + game.timerLabel.text);
Console.WriteLine(game.youWin.activeSelf ? "Level won: youWin shown" : "Level not won");
// Exit code 0 only if youWin ended active, else 1.
return game.youWin.activeSelf ? 0 : 1;
