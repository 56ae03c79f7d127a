#!/bin/bash
cd /work/main/.h014scan
for f in AnalyticsApi CollectionsApi CommandsApi CommentsApi DocumentumApi FileSystemApi LayerTranslationApi LayoutApi Meridian360Api MobileApi MonitorApi Personalization ProjectPortalApi PublishQueueApi RepositoryApi ScheduleApi SharePointApi SiteCacheApi SynchJobApi UserAndGroupApi WebConfigApi ExplorerSecurityApi; do
  cp FenveTor.Hyperion.csproj t.csproj.xml
  sed "s#src/Business/WebApi/PublishJobKickApi.cs\" />#src/Business/WebApi/PublishJobKickApi.cs;src/Business/WebApi/$f.cs\" />#" FenveTor.Hyperion.csproj > FenveTor.Hyperion.scan.csproj
  rm -f FenveTor.Hyperion.csproj.bak
  mv FenveTor.Hyperion.csproj FenveTor.Hyperion.csproj.bak; mv FenveTor.Hyperion.scan.csproj FenveTor.Hyperion.csproj
  dotnet build FenveTor.Hyperion.csproj -p:BuildProjectReferences=false -v q -clp:ErrorsOnly > log_$f.txt 2>&1
  mv FenveTor.Hyperion.csproj.bak FenveTor.Hyperion.csproj
  n=$(grep error log_$f.txt | sort -u | grep -v 'Api.ashx.cs(4[2-6]' | wc -l)
  echo "$f $n" >> result.txt
done
echo DONE >> result.txt
