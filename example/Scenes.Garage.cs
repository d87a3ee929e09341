// The Garage scene: the template's game, event, UI and data managers, the garage with its
// vehicles, the generic checkpoints, and a drive car that takes the garage's stats.
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Gives a vehicle a controller with every maximum at 100 and all four stats set to the same
    /// start value through their setters.
    /// </summary>
    static VehicleController Controller(GameObject go, float start)
    {
        VehicleController controller = go.AddComponent<VehicleController>();
        controller.maxAcceleration = controller.maxMaxSpeed = controller.maxHandling = controller.maxBraking = 100;
        controller.SetAcceleration(start);
        controller.SetMaxSpeed(start);
        controller.SetHandling(start);
        controller.SetBraking(start);
        return controller;
    }

    static void Garage()
    {
        Add<_GameManager>("_GameManager");
        Add<_EventManager>("_EventManager");
        _UIController ui = Add<_UIController>("_UIController");
        // Menu order follows eGameUIState: MainMenu at index 0, CharacterSelection at 1. Both
        // start inactive.
        ui.UIMenus = new[] { Obj("MainMenuUI", ui.transform, false), Obj("CharacterSelectionUI", ui.transform, false) };
        Add<_DataManager>("_DataManager");
        Add<GarageConstants>("GarageConstants");

        _GarageUIManager garage = Add<_GarageUIManager>("_GarageUIManager");
        Transform panel = garage.transform;
        garage.m_Tiers = 4;
        garage.m_vehicles = new GameObject[3];
        // Three vehicles start at 25, 50 and 75 in every stat. Only the first is unlocked, and
        // carIndex matches the array slot.
        for (int i = 0; i < garage.m_vehicles.Length; i++)
        {
            GameObject vehicle = Obj("GarageVehicle" + (i + 1));
            Controller(vehicle, 25 * (i + 1));
            _VehicleGarageUpgrades upgrades = vehicle.AddComponent<_VehicleGarageUpgrades>();
            upgrades.carIndex = i;
            upgrades.m_isUnlocked = i == 0;
            garage.m_vehicles[i] = vehicle;
        }
        garage.m_AccelerationStatusBar = Add<Slider>("AccelerationBar", panel);
        garage.m_MaxSpeedStatusBar = Add<Slider>("MaxSpeedBar", panel);
        garage.m_HandlingStatusBar = Add<Slider>("HandlingBar", panel);
        garage.m_BrakingStatusBar = Add<Slider>("BrakingBar", panel);
        garage.m_VCurrencyText = Label("VCurrencyText", panel);
        garage.m_AccelerationNextValText = Label("AccelerationNextText", panel);
        garage.m_MaxSpeedNextValText = Label("MaxSpeedNextText", panel);
        garage.m_HandlingNextValText = Label("HandlingNextText", panel);
        garage.m_BrakingNextValText = Label("BrakingNextText", panel);
        garage.m_LockedText = Label("LockedText", panel, "Locked");
        // Upgrade buttons are stored in the same order as the four stat bars above.
        garage.m_UpgradeButtons = new[] { "Acceleration", "MaxSpeed", "Handling", "Braking" }
            .Select(n => Add<Button>("Upgrade" + n + "Button", panel).gameObject).ToArray();

        _CheckpointManager checkpoints = Add<_CheckpointManager>("_CheckpointManager");
        checkpoints.m_Checkpoints = new System.Collections.Generic.List<GameObject>();
        // Three checkpoints sit 50 units apart along z under one root. Each has a player position
        // child and a collider child.
        Transform root = Obj("CheckpointRoot", checkpoints.transform).transform;
        for (int i = 1; i <= 3; i++)
        {
            _Checkpoint checkpoint = Add<_Checkpoint>("Checkpoint" + i, root);
            checkpoint.transform.position = new Vector3(0, 0, 50 * i);
            Obj("PlayerPosition" + i, checkpoint.transform);
            Obj("Colliders" + i, checkpoint.transform).AddComponent<Collider>();
        }

        // The drive car starts with every stat at zero and a VehicleDataInitializer.
        GameObject drive = Obj("DriveCar");
        Controller(drive, 0);
        drive.AddComponent<VehicleDataInitializer>();
    }
}
