// The start: plays the Unity player's part for one small scene. Under an inactive root it builds a cycled
// section manager with three toggle sections, each switching a child object of its own, and a switch on
// the Space key; then it activates the root, runs frames and lets Space go every few frames.
using System;
using System.Linq;
using UnityEngine;

var root = new GameObject("Root");
root.SetActive(false);
var manager = root.AddComponent<FDSectionManager>();
manager.Cycled = true;
manager.DefaultIndex = 0;
manager.Sections = new IFDSection[3];
for(var i = 0; i < manager.Sections.Length; i++) {
	var section = new GameObject("Section" + i);
	section.transform.SetParent(root.transform);
	var content = new GameObject("Content" + i);
	content.transform.SetParent(section.transform);
	var toggle = section.AddComponent<FDSectionToggle>();
	toggle.Targets = new[] { content };
	manager.Sections[i] = toggle;
}
var button = root.AddComponent<FDSectionSwitch>();
button.TargetManager = manager;
button.Mode = FDSectionSwitchMode.Next;
button.Key = KeyCode.Space;
manager.OnSwitch += index => Console.WriteLine("index {0}: {1}", index, string.Join(", ", manager.Sections.Select(s => s.name + " " + s.State)));

root.SetActive(true);
for(var frame = 1; frame <= 12; frame++) {
	if(frame % 4 == 2)
		Input.Press(KeyCode.Space);
	if(frame % 4 == 3)
		Input.Release(KeyCode.Space);
	Engine.Frame(0.02f);
}
