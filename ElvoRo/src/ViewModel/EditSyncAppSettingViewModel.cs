using ElvoRo.Database.Repositories;
using ElvoRo.Database;
using ElvoRo.Entities;
using TalviRex;
using System.Collections.ObjectModel;
using ElvoRo.Entities.Extend;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.EntityFrameworkCore;
using Sentry.Protocol;
using Debug = System.Diagnostics.Debug;
using TalviRex.Checker;
using Microsoft.Maui.Controls;
using Mapster;
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using ElvoRo.Resources;
using Common.Interfaces;
using ElvoRo.Views.Pages.AppSettings;
using ElvoRo.Services;
using ElvoRo.Mappers;

#if NEXT
using TalviRex.Contracts.Next;
#elif REMOTE
using SyncServer.Contracts;
#endif

namespace ElvoRo.ViewModel;

public partial class EditSyncAppSettingViewModel : BaseViewModel {

    public ObservableCollection<AppSetting> EditSyncAppSettingss { get; set; }

    public EditSyncAppSettingViewModel(Page _hostPage) {
        Title = AppStrings.EditAppSetting;
        hostPage = _hostPage;

        loadData();
    }

    #region Methods

    void loadData() {
        this.IsBusy = false;
        LoadAccountDetails();
    }

    #endregion
}
