/*
 * Builds the catalogue of known forms. Constructing a FormLibrary replaces the static forms list
 * with a new one and fills it with one instance each of the item, device, tree and plant forms, in
 * that order. Because forms is static, each construction discards the previous list, and any code
 * reading FormLibrary.forms sees the newest one.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormLibrary {
    public static List<Form> forms;
    public FormLibrary() {
        forms = new List<Form>();
        addItemsToLibrary();
        addMobsToLibrary();
        addDevicesToLibrary();
        addBuildingsToLibrary();
        addTreesToLibrary();
        addPlantsToLibrary();
    }
    
    void addMobsToLibrary() {

    }

    void addDevicesToLibrary() {
        forms.Add(new AlchemyCauldron.AlchemyCauldronForm());
    }

    void addBuildingsToLibrary() {

    }

    void addTreesToLibrary() {
        forms.Add(new TeslaTree.TeslaTreeForm());
    }

    void addPlantsToLibrary() {
        forms.Add(new DottedAlgae.DottedAlgaeForm());
        forms.Add(new Bubblemuffin.BubblemuffinForm());
        forms.Add(new Laminar.LaminarForm());
        forms.Add(new Snakeweed.SnakeWeedForm());
    }

    void addItemsToLibrary() {
        forms.Add(new Stone.StoneForm());
        forms.Add(new WailwoodWood.WailwoodWoodForm());
        forms.Add(new WailwoodBranch.WailwoodBranchForm());
    }
}
