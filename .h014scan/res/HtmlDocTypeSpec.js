[
  { "text": "HTML5 (any browser)", "browser": "html", "version": 5, "suggestions": { "docType": "<!DOCTYPE html>", "metaTag": "<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />", "ns": "" } },
  { "text": "Internet Explorer 11", "browser": "InternetExplorer", "version": 11, "suggestions": { "docType": "<!DOCTYPE html>", "metaTag": "<meta http-equiv=\"X-UA-Compatible\" content=\"IE=11\" />", "ns": "" } }
]
